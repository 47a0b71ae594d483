/*
 * Describes one dictionary field: its name, group, label and style, the prefix, suffix and format
 * used to display it, its link settings, and flags. The field converts to and from a list of
 * numbered attributes. WriteAttributes and the list constructor must agree key for key.
 * FormatValue and GetConverter turn stored text into what is shown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public class FieldDefinition : IAttributeWritable
{
	/// <summary>
	/// Kept as visible, but stored inverted as a hidden flag under key 18.
	/// </summary>
	private bool visible = true;
	private string linkFormat;
	private string name, group, label, style, prefix, suffix, linkTarget, displayFormat, fontName, columnIndexes;
	private bool searchable = true, multiValued;
	private List<Annotation> annotations = new List<Annotation>();

	public FieldDefinition(string name, string group, string label, string style)
	{
		this.name = name;
		this.group = group;
		this.label = label;
		this.style = style;
	}

	/// <summary>
	/// Reads the keys that WriteAttributes writes: 1-4 the constructor's values, 5-11 the optional
	/// texts, 16-18 the flags.
	/// </summary>
	public FieldDefinition(IList<AttributeEntry> attributes)
		: this(AttributeReader.GetValue<string>(attributes, 1), AttributeReader.GetValue<string>(attributes, 2),
			AttributeReader.GetValue<string>(attributes, 3), AttributeReader.GetValue<string>(attributes, 4))
	{
		this.prefix = AttributeReader.GetValue<string>(attributes, 5);
		this.suffix = AttributeReader.GetValue<string>(attributes, 6);
		this.linkFormat = AttributeReader.GetValue<string>(attributes, 7);
		this.linkTarget = AttributeReader.GetValue<string>(attributes, 8);
		this.displayFormat = AttributeReader.GetValue<string>(attributes, 9);
		this.fontName = AttributeReader.GetValue<string>(attributes, 10);
		this.columnIndexes = AttributeReader.GetValue<string>(attributes, 11);
		// Only this key is read with an explicit default of true, matching the field initializer.
		this.searchable = AttributeReader.GetValueOrDefault(attributes, 16, true);
		this.multiValued = AttributeReader.GetValue<bool>(attributes, 17);
		// Key 18 holds "hidden", so it is inverted back into visible.
		this.visible = !AttributeReader.GetValue<bool>(attributes, 18);
	}

	public string GetName() { return this.name; }
	public string GetKind() { return this.GetGroupName(); }
	public object GetVisibility() { return this.IsVisible(); }
	public bool IsVisible() { return this.visible; }
	public void SetVisible(bool v) { this.visible = v; }
	public void SetHidden(bool v) { this.visible = !v; }
	public string GetGroupName() { return this.group; }
	public string GetResetIndices() { return this.columnIndexes; }
	public string GetCounterFormat() { return null; }
	public string FormatCounter(int counter) { return counter.ToString(CultureInfo.InvariantCulture); }
	public bool IsMerged() { return this.multiValued; }
	public string GetReading() { return null; }
	public string GetLabel() { return this.label; }
	public bool ShowsLabel() { return true; }
	/// <summary>
	/// A null style is returned as an empty string, so callers need no null check.
	/// </summary>
	public string GetStyle() { return this.style ?? string.Empty; }
	public string FormatValue(string text)
	{
		// Example: format "({0})", prefix "[", suffix "]" and text "abc" give "[(abc)]"; without a
		// format the text passes through unchanged, and a null prefix or suffix adds nothing.
		if (!string.IsNullOrEmpty(this.displayFormat))
			text = string.Format(CultureInfo.InvariantCulture, this.displayFormat, text);
		return this.prefix + text + this.suffix;
	}
	/// <summary>
	/// Builds a new converter on every call, and none when no link format is set.
	/// </summary>
	public FieldConverter GetConverter() { return string.IsNullOrEmpty(this.linkFormat) ? null : new FieldConverter(this.linkFormat, this.linkTarget); }
	public string GetPlaceholder() { return null; }
	public string GetSeparator() { return StringResolver.ResolveString(1755063941); }
	public void SetSearchable(bool v) { this.searchable = v; }
	public void SetPrefix(string v) { this.prefix = v; }
	public void SetSuffix(string v) { this.suffix = v; }
	public void SetMultiValued(bool v) { this.multiValued = v; }
	public string GetLinkFormat() { return this.linkFormat; }
	public void SetLinkFormat(string v) { this.linkFormat = v; }
	public void SetLinkTarget(string v) { this.linkTarget = v; }
	public void SetDisplayFormat(string v) { this.displayFormat = v; }
	public void SetFontName(string v) { this.fontName = v; }
	public void SetColumnIndexes(string v) { this.columnIndexes = v; }
	public void AddAnnotation(Annotation a) { this.annotations.Add(a); }
	void IAttributeWritable.WriteAttributes(IList<AttributeEntry> attributes)
	{
		// The array order fixes the keys, from name as 1 to columnIndexes as 11; inserting a text
		// field in the middle would shift every later key and break files already written.
		string[] texts = { name, group, label, style, prefix, suffix, linkFormat, linkTarget, displayFormat, fontName, columnIndexes };
		for (int i = 0; i < texts.Length; i++)
			AttributeReader.AddValue(attributes, (byte)(i + 1), texts[i]);
		AttributeReader.AddValue(attributes, 16, searchable);
		AttributeReader.AddValue(attributes, 17, multiValued);
		// Written inverted, so key 18 means hidden.
		AttributeReader.AddValue(attributes, 18, !visible);
	}
}
