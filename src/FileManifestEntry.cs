/// <summary>
/// A manifest entry made from a file name, which it passes unchanged to the base class.
/// </summary>
internal class FileManifestEntry : ManifestEntry
{
	public FileManifestEntry(string file) : base(file) { }
}
