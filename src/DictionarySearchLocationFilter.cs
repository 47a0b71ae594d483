/// <summary>
/// Base for search location filters: each gives a short name and composes a filter text, and all
/// share space and tab as split characters.
/// </summary>
public abstract class DictionarySearchLocationFilter
{
	private static readonly char[] searchSplitChars = { ' ', '\t' };

	public abstract string ShortName { get; }
	public abstract bool RequiresStep1 { get; }
	public abstract string ComposeFilter(string filterValue, string literalSearchText);
	public static char[] GetSearchSplitChars() { return searchSplitChars; }
}
