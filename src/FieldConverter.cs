using System;
using System.Collections.Generic;

public class FieldConverter
{
	public bool IsHtml() { throw new NotImplementedException(); }
	public string Convert(IList<EntryItem> items, string text) { throw new NotImplementedException(); }
}
