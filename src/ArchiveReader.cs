using System;
using System.Text;

internal class ArchiveReader : IDisposable
{
	public ArchiveReader(string path, Encoding encoding) { throw new NotImplementedException(); }
	public ArchiveEntry FindEntry(string name) { throw new NotImplementedException(); }
	public void Dispose() { }
}
