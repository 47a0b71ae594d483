using System.IO;
using System.Text;

/// <summary>A text file embedded with every occurrence of one text replaced by another.</summary>
internal class MappedManifestEntry : ManifestEntry
{
	private string from;
	private string to;

	public MappedManifestEntry(string file, string from, string to) : base(file)
	{
		this.from = from;
		this.to = to;
	}

	public override byte[] ReadData(PluginManifest manifest)
	{
		string text = new StreamReader(new MemoryStream(base.ReadData(manifest)), Encoding.UTF8, true).ReadToEnd();
		return Encoding.UTF8.GetBytes(from.Length == 0 ? text : text.Replace(from, to));
	}
}
