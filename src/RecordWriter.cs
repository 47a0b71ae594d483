using System;
using System.Collections.Generic;

public class RecordWriter : List<AttributeEntry>
{
	public void ReadFrom(BinaryStream reader) { throw new NotImplementedException(); }
	public void WriteTo(BinaryStream writer) { throw new NotImplementedException(); }
}
