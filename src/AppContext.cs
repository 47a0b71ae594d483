/*
 * Wraps one DictionaryFile with an enable switch and two indexing switches. The dictionary, file
 * and Unihan index getters all return that same file, and the selection is a new EntryItem holding
 * the file's header and no entries. Filter options load lazily on the first GetFilterOptions call,
 * and HasFilters, HasSearchFlags and GetSearchFlags all go through that call.
 */
using System;
using System.Collections.Generic;

public class AppContext
{
	private bool enabled = true;
	private bool autoIndex;
	private bool useExtraIndex;
	private DictionaryFile file;
	private IList<FilterOption<bool>> filterOptions;
	public AppContext(DictionaryFile file) { this.file = file; }
	public DictionaryFile GetDictionary() { return this.GetFile(); }
	public DictionaryFile GetFile() { return this.file; }
	public DictionaryFile GetUnihanIndex() { return this.GetFile(); }
	public EntryItem GetSelection() { return new EntryItem(this.file.GetHeader(), new List<DataEntry>()); }
	public bool IsActive() { return this.IsEnabled(); }
	public bool IsEnabled() { return this.enabled; }
	public void SetEnabled(bool v) { this.enabled = v; }
	public bool GetAutoIndex() { return this.autoIndex; }
	public void SetAutoIndex(bool v) { this.autoIndex = v; }
	public bool UseExtraIndex() { return this.useExtraIndex; }
	public void SetUseExtraIndex(bool v) { this.useExtraIndex = v; }
	public bool HasFilters() { return this.GetFilterOptions().Count > 0; }
	public IList<FilterOption<bool>> GetFilterOptions()
	{
		// An empty list is cached too, so a file with no typed blocks is scanned only once.
		if (this.filterOptions == null)
		{
			List<FilterOption<bool>> options = new List<FilterOption<bool>>();
			for (int i = 0; i < this.file.GetTypedBlockCount(); i++)
				options.Add(this.file.ReadTypedBlock<bool>(i));
			this.filterOptions = options;
		}
		return this.filterOptions;
	}
	public bool HasSearchFlags() { return this.HasFilters(); }
	public IList<FilterOption<bool>> GetSearchFlags() { return this.GetFilterOptions(); }
}
