using System;
using System.Collections.Generic;

public abstract class EntryList
{
	public IList<EntryItem> Items { get { throw new NotImplementedException(); } }
	public string Keyword { get { throw new NotImplementedException(); } }
}
