/// <summary>A file of the package that the dictionary embeds under its package-relative path.</summary>
internal abstract class ManifestEntry
{
	private string file;

	protected ManifestEntry(string file)
	{
		this.file = file;
	}

	public string GetFile()
	{
		return file;
	}

	public virtual byte[] ReadData(PluginManifest manifest)
	{
		return LinkBuilder.ReadFile(manifest.ResolvePath(file));
	}
}
