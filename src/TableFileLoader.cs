using System.Collections.Generic;
using System.Xml;

/// <summary>
/// A table of tab-separated columns: the first column is the key, and the column elements map the
/// columns after it, in order, to fields; a column element with no field drops its column.
/// </summary>
internal class TableFileLoader : LineFileLoader
{
	private List<int> columns = new List<int>();

	public TableFileLoader(IList<FieldDefinition> fields, XmlElement e)
	{
		foreach (XmlElement column in e.SelectNodes(StringResolver.ResolveString(1755111657)))
		{
			string field = column.GetAttribute("field");
			columns.Add(field.Length == 0 ? -1 : FindField(fields, field));
		}
	}

	protected override void LoadLine(ElementSink sink, string line)
	{
		string[] parts = line.Split('\t');
		for (int i = 1; i < parts.Length && i <= columns.Count; i++)
		{
			string text = parts[i].Trim();
			if (columns[i - 1] != -1 && text.Length != 0)
				sink.Cells.Add(new DataEntry((byte)columns[i - 1], text));
		}
		sink.Text = parts[0];
		sink.EndLine(null);
	}
}
