using System;
using System.Collections.Generic;

public class TokenResolver
{
	public IList<EntryItem> bmo(int codePoint) { throw new NotImplementedException(); }
	public IList<EntryItem> bmo(NamedToken token) { throw new NotImplementedException(); }
	public AppContext GetHanziGroup(string name) { throw new NotImplementedException(); }
}
