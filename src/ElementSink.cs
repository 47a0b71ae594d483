using System.Collections.Generic;

/// <summary>
/// Collects one source's lines: the key in Text and the cells of the pending line, which EndLine
/// hands to the canvas.
/// </summary>
internal class ElementSink
{
	private ElementCanvas canvas;
	private SourceDocument document;
	private string sourcePath;
	private ICollection<string> excluded;
	private int lineNumber = -1;
	private int position;
	private List<DataEntry> cells = new List<DataEntry>();

	public ElementSink(ElementCanvas canvas, SourceDocument document, string sourcePath, ICollection<string> excluded)
	{
		this.canvas = canvas;
		this.document = document;
		this.sourcePath = sourcePath;
		this.excluded = excluded;
		Text = string.Empty;
	}

	public string SourcePath { get { return sourcePath; } }
	public SourceDocument Document { get { return document; } }
	/// <summary>The zero-based number of the current line; -1 before the first NextLine.</summary>
	public int LineNumber { get { return lineNumber; } }
	public void NextLine() { lineNumber++; }
	public string Text { get; set; }
	/// <summary>The number of cells the last EndLine wrote; 0 when it wrote nothing.</summary>
	public int Position { get { return position; } }
	public ICollection<DataEntry> Cells { get { return cells; } }

	/// <summary>Writes the pending line under its key unless the key is empty or excluded, or it has no cells.</summary>
	public void EndLine(object state)
	{
		string key = (Text ?? string.Empty).Trim();
		position = 0;
		if (key.Length != 0 && cells.Count != 0 && !excluded.Contains(key))
		{
			canvas.AddEntry(key, cells);
			position = cells.Count;
		}
		RemoveBreaks();
	}

	public void RemoveBreaks()
	{
		Text = string.Empty;
		cells = new List<DataEntry>();
	}

	public ElementCanvas Canvas { get { return canvas; } }
}
