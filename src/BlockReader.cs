using System;
using System.Collections.Generic;
using System.Text;

internal class BlockReader
{
	public BlockReader() { }
	public static IEnumerable<DataEntry> ReadEntries(BinaryStream stream, PackedKey key) { throw new NotImplementedException(); }
	public int Add(IEnumerable<DataEntry> entries) { throw new NotImplementedException(); }
	public int GetByteSize() { throw new NotImplementedException(); }
	public int GetCount() { throw new NotImplementedException(); }
	public void WriteTo(BinaryStream stream) { throw new NotImplementedException(); }
	public void SetEncoding(Encoding encoding) { throw new NotImplementedException(); }
}
