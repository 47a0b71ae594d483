using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

internal sealed partial class ConfigurationSet
{
	public bool Enabled { get { return _enabled; } set { _enabled = value; } }

	public AppSettings Settings { get { return _settings; } set { _settings = value; } }

	public ListOptions ListOptions { get { return _listOptions; } set { _listOptions = value; } }

	public XmlIntValue IntValue { get { return _intValue; } set { _intValue = value; } }

	public ExtendedOptions ExtendedOptions { get { return _extendedOptions; } set { _extendedOptions = value; } }

	XmlSchema IXmlSerializable.GetSchema() { return null; }

	void IXmlSerializable.ReadXml(XmlReader reader) { throw new NotImplementedException(); }

	void IXmlSerializable.WriteXml(XmlWriter writer) { throw new NotImplementedException(); }

	public XmlIntValue GetSortOrderSetting() { throw new NotImplementedException(); }

	public bool IsAutoSearchEnabled() { throw new NotImplementedException(); }

	public bool ClickCopies() { throw new NotImplementedException(); }

	public AppSettings SearchPrefs() { throw new NotImplementedException(); }

	public bool AutoSearch() { throw new NotImplementedException(); }
}
