/*
 * Wraps a zip entry; OpenRead extracts the whole entry into memory and rewinds before returning.
 */
using Ionic.Zip;

internal class ArchiveEntry
{
	private ZipEntry entry;

	internal ArchiveEntry(ZipEntry entry)
	{
		this.entry = entry;
	}

	public long GetSize()
	{
		return entry.UncompressedSize;
	}

	public string GetName()
	{
		return entry.FileName;
	}

	public ArchiveEntryStream OpenRead()
	{
		ArchiveEntryStream stream = new ArchiveEntryStream();
		entry.Extract(stream);
		stream.Position = 0;
		return stream;
	}
}
