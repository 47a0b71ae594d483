using System;

public abstract class DictionarySearchLocationFilter
{
	public virtual string ShortName { get { throw new NotImplementedException(); } }
	public virtual bool RequiresStep1 { get { throw new NotImplementedException(); } }
	public virtual string ComposeFilter(string filterValue, string literalSearchText) { throw new NotImplementedException(); }
	public static char[] GetSearchSplitChars() { throw new NotImplementedException(); }
}
