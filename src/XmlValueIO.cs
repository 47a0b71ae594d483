/*
 * Reads and writes bool and int values as XML attributes or child elements, using invariant
 * formatting. The writers skip a value that equals its default, and the readers return the default
 * for a missing attribute, so such a value round-trips without being stored.
 */
using System;
using System.Globalization;
using System.Xml;

public static class XmlValueIO
{
	public static bool ReadValue(XmlElement e, string name, bool def) { return Read(e, name, def); }
	public static int ReadValue(XmlElement e, string name, int def) { return Read(e, name, def); }

	public static void WriteValue(XmlWriter w, string name, bool value, bool def)
	{
		if (value != def)
			w.WriteAttributeString(name, XmlConvert.ToString(value));
	}

	public static void WriteValue(XmlWriter w, string name, int value, int def)
	{
		if (value != def)
			w.WriteAttributeString(name, XmlConvert.ToString(value));
	}

	public static int GetIntElementValue(XmlElement e, string name, int def)
	{
		XmlElement child = e[name];
		int value;
		// Unlike the attribute readers, this falls back to the default instead of throwing when
		// the child is missing or its text is not an integer.
		return child != null && int.TryParse(child.InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : def;
	}

	public static void WriteIntElement(XmlWriter w, string name, int value)
	{
		w.WriteElementString(name, XmlConvert.ToString(value));
	}

	public static string Read(XmlElement e, string name) { return e.GetAttribute(name); }

	public static string Read(XmlElement e, string name, string def)
	{
		return e.HasAttribute(name) ? e.GetAttribute(name) : def;
	}

	public static bool Read(XmlElement e, string name, bool def)
	{
		string text = Read(e, name, (string)null);
		// Trimming and lower-casing make "True " read as true; any text that XmlConvert does not
		// accept throws a FormatException.
		return text == null ? def : XmlConvert.ToBoolean(text.Trim().ToLowerInvariant());
	}

	public static int Read(XmlElement e, string name, int def)
	{
		string text = Read(e, name, (string)null);
		return text == null ? def : XmlConvert.ToInt32(text);
	}
}
