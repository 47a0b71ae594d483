using System.Collections.Generic;
using System.IO;
using System.Text;
using Dict;

internal sealed partial class PluginManifest
{
	/// <summary>
	/// Builds the package's dictionary in the folder: every source through its loader, then the
	/// character lists as filters and the embedded files as links; the header is the package info.
	/// </summary>
	/// <returns>The path of the dictionary file.</returns>
	public string Build(string folder)
	{
		System.IO.Directory.CreateDirectory(folder);
		string path = Path.Combine(folder, Info().GetName() + Path.GetExtension(DictionaryFile.DefaultFilePath));
		string[] defWords = ReadExcludedWords();
		// Written beside the target and moved over it once complete, so a failed build leaves
		// neither a partial file nor a lost earlier one.
		string building = path + ".tmp";
		try
		{
			using (DictionaryFile file = DictionaryFile.Create(building, Info()))
			{
				file.SetEncodingKind(Kind());
				// Precision 0-8 is the number of slot bits of a block key, so a block holds up to 2^precision
				// entries; the default density 4 gives the file's default block size of 32 KB.
				file.SetIndexBits(Precision());
				file.SetBlockSizeLimit(0x800 << Density());
				ElementCanvas canvas = new ElementCanvas(file);
				foreach (SourceDocument source in Sources())
				{
					string sourcePath = ResolvePath(source.GetName());
					Stream stream = new MemoryStream(LinkBuilder.ReadFile(sourcePath));
					if (source.IsCompressed())
						stream = CompressionStreams.CreateDecompressStream(stream, CompressionAlgorithm.Zlib);
					using (StreamReader reader = new StreamReader(stream, source.GetEncoding()))
						source.GetLoader().Load(new ElementSink(canvas, source, sourcePath, defWords), defWords, reader, this);
				}
				foreach (FilterOption<bool> filter in canvas.GetFilters())
					file.WriteTypedBlock(filter);
				foreach (ManifestEntry entry in Entries())
					file.AddLink(new Link(entry.GetFile(), entry.ReadData(this)));
				file.Save();
			}
			File.Delete(path);
			File.Move(building, path);
		}
		finally
		{
			File.Delete(building);
		}
		return path;
	}

	/// <summary>
	/// The exclude files list keys, one a line, that no source may add; '#' lines are comments. They
	/// are read in the system's encoding, as a source without an encoding name is.
	/// </summary>
	private string[] ReadExcludedWords()
	{
		List<string> words = new List<string>();
		foreach (string exclude in Excludes())
		{
			using (StreamReader reader = new StreamReader(new MemoryStream(LinkBuilder.ReadFile(ResolvePath(exclude))), Encoding.Default, true))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					line = line.Trim();
					if (line.Length != 0 && line[0] != '#')
						words.Add(line);
				}
			}
		}
		return words.ToArray();
	}
}
