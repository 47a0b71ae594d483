using System;
using System.Collections.Generic;

public class LinkSpan
{
	public LinkSpan(string text, IList<int> blockIds) { throw new NotImplementedException(); }
	public string GetText() { throw new NotImplementedException(); }
	public IList<int> GetBlockIds() { throw new NotImplementedException(); }
}
