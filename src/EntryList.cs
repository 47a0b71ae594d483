/*
 * Base for a keyed list of entry items; both properties forward to the abstract getters.
 */
using System.Collections.Generic;

public abstract class EntryList
{
	public IList<EntryItem> Items { get { return GetItems(); } }
	public string Keyword { get { return GetKey(); } }

	public abstract IList<EntryItem> GetItems();

	public abstract string GetKey();
}
