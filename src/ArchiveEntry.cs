using System;

internal class ArchiveEntry
{
	public long GetSize() { throw new NotImplementedException(); }
	public string GetName() { throw new NotImplementedException(); }
	public ArchiveEntryStream OpenRead() { throw new NotImplementedException(); }
}
