using System;
using System.Collections.Generic;

internal class HashBucket
{
	public HashBucket(string first) { throw new NotImplementedException(); }
	public void AddDuplication(string s) { throw new NotImplementedException(); }
	public IList<string> GetItems() { throw new NotImplementedException(); }
}
