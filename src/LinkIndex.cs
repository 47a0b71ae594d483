using System;
using System.Collections.Generic;

internal class LinkIndex : IAttributeWritable
{
	public LinkIndex(BinaryStream stream) { throw new NotImplementedException(); }
	public LinkIndex(BinaryStream stream, IList<AttributeEntry> attributes) { throw new NotImplementedException(); }
	public Link Find(string name) { throw new NotImplementedException(); }
	public void Add(Link link) { throw new NotImplementedException(); }
	public int GetCount() { throw new NotImplementedException(); }
	public void Finish() { throw new NotImplementedException(); }
	void IAttributeWritable.WriteAttributes(IList<AttributeEntry> attributes) { throw new NotImplementedException(); }
}
