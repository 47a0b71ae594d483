using System;
using System.Collections.Generic;

internal class ElementSink
{
	public string SourcePath { get { throw new NotImplementedException(); } }
	public SourceDocument Document { get { throw new NotImplementedException(); } }
	public int LineNumber { get { throw new NotImplementedException(); } }
	public void NextLine() { throw new NotImplementedException(); }
	public string Text { get; set; }
	public int Position { get { throw new NotImplementedException(); } }
	public ICollection<DataEntry> Cells { get { throw new NotImplementedException(); } }
	public void EndLine(object arg) { throw new NotImplementedException(); }
	public void RemoveBreaks() { throw new NotImplementedException(); }
	public ElementCanvas Canvas { get { throw new NotImplementedException(); } }
	public ElementCanvas CanvasDeprecated { get { throw new NotImplementedException(); } }
}
