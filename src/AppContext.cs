using System;
using System.Collections.Generic;

public class AppContext
{
	private bool enabled;
	private bool autoIndex;
	private bool useExtraIndex;
	public DictionaryFile GetDictionary() { throw new NotImplementedException(); }
	public DictionaryFile GetFile() { throw new NotImplementedException(); }
	public DictionaryFile GetUnihanIndex() { throw new NotImplementedException(); }
	public EntryItem GetSelection() { throw new NotImplementedException(); }
	public bool IsActive() { throw new NotImplementedException(); }
	public bool IsEnabled() { return this.enabled; }
	public void SetEnabled(bool v) { this.enabled = v; }
	public bool GetAutoIndex() { return this.autoIndex; }
	public void SetAutoIndex(bool v) { this.autoIndex = v; }
	public bool UseExtraIndex() { return this.useExtraIndex; }
	public void SetUseExtraIndex(bool v) { this.useExtraIndex = v; }
	public bool HasFilters() { throw new NotImplementedException(); }
	public IList<FilterOption<bool>> GetFilterOptions() { throw new NotImplementedException(); }
	public bool HasSearchFlagsFlags() { throw new NotImplementedException(); }
	public IList<FilterOption<bool>> GetSearchFlagsFlags() { throw new NotImplementedException(); }
}
