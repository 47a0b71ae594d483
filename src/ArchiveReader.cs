using System;
using System.Text;
using Ionic.Zip;

/// <summary>Reads entries of a zip archive; entry names are decoded with the given encoding.</summary>
internal class ArchiveReader : IDisposable
{
	private ZipFile zip;

	public ArchiveReader(string path, Encoding encoding)
	{
		zip = ZipFile.Read(path, new ReadOptions { Encoding = encoding });
	}

	public ArchiveEntry FindEntry(string name)
	{
		ZipEntry entry = zip[name];
		return entry == null || entry.IsDirectory ? null : new ArchiveEntry(entry);
	}

	public void Dispose()
	{
		zip.Dispose();
	}
}
