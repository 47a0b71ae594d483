using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Lines of a key, a separator and a text. Each separator element names its separator (a tab when
/// none is given) and the field of the text; a line is split at the first element whose separator
/// it holds.
/// </summary>
internal class DelimitedFileLoader : LineFileLoader
{
	private List<KeyValuePair<string, byte>> separators = new List<KeyValuePair<string, byte>>();

	public DelimitedFileLoader(IList<FieldDefinition> fields, XmlElement e)
	{
		foreach (XmlElement element in e.SelectNodes(StringResolver.ResolveString(1755056101)))
		{
			string separator = element.GetAttribute("separator");
			separators.Add(new KeyValuePair<string, byte>(separator.Length == 0 ? "\t" : separator, FindField(fields, element.GetAttribute("field"))));
		}
	}

	protected override void LoadLine(ElementSink sink, string line)
	{
		foreach (KeyValuePair<string, byte> separator in separators)
		{
			int at = line.IndexOf(separator.Key);
			if (at == -1)
				continue;
			string text = line.Substring(at + separator.Key.Length).Trim();
			if (text.Length != 0)
				sink.Cells.Add(new DataEntry(separator.Value, text));
			sink.Text = line.Substring(0, at);
			sink.EndLine(null);
			return;
		}
	}
}
