using System;
using System.Collections.Generic;

public class FieldDefinition : IAttributeWritable
{
	private bool visible;
	private string linkFormat;
	public FieldDefinition(string name, string group, string label, string style) { throw new NotImplementedException(); }
	public FieldDefinition(IList<AttributeEntry> attributes) { throw new NotImplementedException(); }
	public string GetName() { throw new NotImplementedException(); }
	public string GetKind() { throw new NotImplementedException(); }
	public object GetVisibility() { throw new NotImplementedException(); }
	public bool IsVisible() { return this.visible; }
	public void SetVisible(bool v) { this.visible = v; }
	public void SetHidden(bool v) { throw new NotImplementedException(); }
	public string GetGroupName() { throw new NotImplementedException(); }
	public string GetResetIndices() { throw new NotImplementedException(); }
	public string GetCounterFormat() { throw new NotImplementedException(); }
	public string FormatCounter(int counter) { throw new NotImplementedException(); }
	public bool IsMerged() { throw new NotImplementedException(); }
	public string GetReading() { throw new NotImplementedException(); }
	public string GetLabel() { throw new NotImplementedException(); }
	public bool ShowsLabel() { throw new NotImplementedException(); }
	public string GetStyle() { throw new NotImplementedException(); }
	public string FormatValue(string text) { throw new NotImplementedException(); }
	public FieldConverter GetConverter() { throw new NotImplementedException(); }
	public string GetPlaceholder() { throw new NotImplementedException(); }
	public string GetSeparator() { throw new NotImplementedException(); }
	public void SetSearchable(bool v) { throw new NotImplementedException(); }
	public void SetPrefix(string v) { throw new NotImplementedException(); }
	public void SetSuffix(string v) { throw new NotImplementedException(); }
	public void SetMultiValued(bool v) { throw new NotImplementedException(); }
	public string GetLinkFormat() { return this.linkFormat; }
	public void SetLinkFormat(string v) { this.linkFormat = v; }
	public void SetLinkTarget(string v) { throw new NotImplementedException(); }
	public void SetDisplayFormat(string v) { throw new NotImplementedException(); }
	public void SetFontName(string v) { throw new NotImplementedException(); }
	public void SetColumnIndexes(string v) { throw new NotImplementedException(); }
	public void AddAnnotation(Annotation a) { throw new NotImplementedException(); }
	void IAttributeWritable.WriteAttributes(IList<AttributeEntry> attributes) { throw new NotImplementedException(); }
}
