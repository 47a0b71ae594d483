using System;
using System.Collections;
using System.Collections.Generic;

public class MaterializedList<T> : IEnumerable<T>
{
	public MaterializedList(IEnumerable<T> items) { throw new NotImplementedException(); }
	public int Count { get { throw new NotImplementedException(); } }
	public IEnumerator<T> GetEnumerator() { throw new NotImplementedException(); }
	IEnumerator IEnumerable.GetEnumerator() { throw new NotImplementedException(); }
}
