using System.Collections.Generic;
using System.Globalization;
using System.IO;

internal abstract class LineFileLoader
{
	/// <summary>
	/// Reads the source line by line. Each line passes the manifest's filters and Normalize; lines
	/// left empty and lines starting with '#' are comments, the others go to LoadLine.
	/// </summary>
	public virtual void Load(ElementSink sink, string[] defWords, StreamReader reader, PluginManifest manifest)
	{
		string line;
		while ((line = reader.ReadLine()) != null)
		{
			sink.NextLine();
			foreach (Annotation rule in manifest.Filters())
				line = rule.Apply(line);
			line = Normalize(line, sink.Document);
			if (line.Length != 0 && line[0] != '#')
				LoadLine(sink, line);
		}
	}

	protected virtual void LoadLine(ElementSink sink, string line)
	{
	}

	/// <summary>Applies the source's own filters, then trims the line.</summary>
	public static string Normalize(string line, SourceDocument document)
	{
		foreach (Annotation rule in document.GetAnnotations())
			line = rule.Apply(line);
		return line.Trim();
	}

	/// <summary>
	/// Finds a field by its 1-based number or else by its name, as DictXmlWriter resolves a cell's
	/// name.
	/// </summary>
	protected static byte FindField(IList<FieldDefinition> fields, string name)
	{
		byte number;
		if (byte.TryParse(name, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) && number > 0 && number <= fields.Count)
			return (byte)(number - 1);
		for (int i = 0; i < fields.Count; i++)
		{
			if (fields[i].GetName() == name)
				return (byte)i;
		}
		throw new DataFormatException("Failed to get dialect index identified by name " + name);
	}
}
