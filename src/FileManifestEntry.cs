using System;

internal class FileManifestEntry : ManifestEntry
{
	public FileManifestEntry(string file) { throw new NotImplementedException(); }
}
