using System.Collections.Generic;

/// <summary>Where the loaders' output goes: entries into the dictionary, character lists into its filters.</summary>
internal class ElementCanvas
{
	private DictionaryFile file;
	private List<FilterOption<bool>> filters = new List<FilterOption<bool>>();

	public ElementCanvas(DictionaryFile file)
	{
		this.file = file;
	}

	public void AddEntry(string key, ICollection<DataEntry> cells)
	{
		file.AddStringKey(key, cells);
	}

	public void AddSpecial(FilterOption<bool> option)
	{
		filters.Add(option);
	}

	/// <summary>An entry ended with the given number of cells written; entries take no room of their own here.</summary>
	public void AddHSkip(int position)
	{
	}

	public List<FilterOption<bool>> GetFilters()
	{
		return filters;
	}
}
