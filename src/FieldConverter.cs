/*
 * Turns a field's text into HTML by filling the link format with invariant culture: {0} takes the
 * text and {1} the link target.
 */
using System.Collections.Generic;
using System.Globalization;

public class FieldConverter
{
	private string linkFormat;
	private string linkTarget;

	public FieldConverter(string linkFormat, string linkTarget)
	{
		this.linkFormat = linkFormat;
		this.linkTarget = linkTarget;
	}

	public bool IsHtml() { return true; }

	public string Convert(IList<EntryItem> items, string text)
	{
		return string.Format(CultureInfo.InvariantCulture, this.linkFormat, text, this.linkTarget);
	}
}
