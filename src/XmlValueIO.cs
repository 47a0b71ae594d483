using System;
using System.Xml;

public static class XmlValueIO
{
	public static bool ReadValue(XmlElement e, string name, bool def) { throw new NotImplementedException(); }
	public static int ReadValue(XmlElement e, string name, int def) { throw new NotImplementedException(); }
	public static void WriteValue(XmlWriter w, string name, bool value, bool def) { throw new NotImplementedException(); }
	public static void WriteValue(XmlWriter w, string name, int value, int def) { throw new NotImplementedException(); }
	public static int GetIntElementValue(XmlElement e, string name, int def) { throw new NotImplementedException(); }
	public static void WriteIntElement(XmlWriter w, string name, int value) { throw new NotImplementedException(); }
	public static string Read(XmlElement e, string name) { throw new NotImplementedException(); }
	public static string Read(XmlElement e, string name, string def) { throw new NotImplementedException(); }
	public static bool Read(XmlElement e, string name, bool def) { throw new NotImplementedException(); }
	public static int Read(XmlElement e, string name, int def) { throw new NotImplementedException(); }
}
