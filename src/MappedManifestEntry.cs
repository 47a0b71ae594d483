using System;

internal class MappedManifestEntry : ManifestEntry
{
	public MappedManifestEntry(string file, string a, string b) { throw new NotImplementedException(); }
}
