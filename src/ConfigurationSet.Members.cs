/*
 * Exposes the option parts as properties and reads and writes them as XML through
 * IXmlSerializable, while each nested part uses its own serializer. ReadXml takes the options
 * element as the root of its reader. WriteXml writes into an element the caller has already
 * opened, as BlockSource.Save does.
 */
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

	void IXmlSerializable.ReadXml(XmlReader reader)
	{
		XmlDocument document = new XmlDocument();
		// With no resolver, loading fetches no external entities.
		document.XmlResolver = null;
		document.Load(reader);
		XmlElement element = document.DocumentElement;
		Enabled = XmlValueIO.ReadValue(element, "enabled", true);
		_useAlternateEncoding = XmlValueIO.ReadValue(element, "alternateEncoding", false);
		Settings.SetQueryForm(XmlValueIO.ReadValue(element, "queryForm", 0));
		Settings.SetTouchForm(XmlValueIO.ReadValue(element, "touchForm", 0));
		Settings.SetDeepExpand(XmlValueIO.ReadValue(element, "deepExpand", false));
		// Each nested part reads from the child element named by that part's own element name; a
		// missing child leaves the part unchanged.
		ReadItem(ExtendedOptions, element[ExtendedOptions.RootElementName()]);
		ReadItem(ListOptions, element[ListOptions.RootElementName()]);
		ReadItem(IntValue, element[IntValue.ElementName]);
	}

	static void ReadItem(IXmlSerializable item, XmlElement element)
	{
		if (element != null)
			item.ReadXml(new XmlNodeReader(element));
	}

	void IXmlSerializable.WriteXml(XmlWriter writer)
	{
		// Uses the same names and defaults as ReadXml; attributes are written before the nested
		// parts, because XmlWriter cannot add attributes after child content has started.
		XmlValueIO.WriteValue(writer, "enabled", Enabled, true);
		XmlValueIO.WriteValue(writer, "alternateEncoding", _useAlternateEncoding, false);
		XmlValueIO.WriteValue(writer, "queryForm", Settings.QueryForm(), 0);
		XmlValueIO.WriteValue(writer, "touchForm", Settings.TouchForm(), 0);
		XmlValueIO.WriteValue(writer, "deepExpand", Settings.DeepExpand(), false);
		((IXmlSerializable)ExtendedOptions).WriteXml(writer);
		ListOptions.WriteXml(writer);
		((IXmlSerializable)IntValue).WriteXml(writer);
	}

	public XmlIntValue GetSortOrderSetting() { return IntValue; }

	public bool IsAutoSearchEnabled() { return ListOptions.GetAutoSearch(); }

	public bool ClickCopies() { return ListOptions.GetClickCopies(); }

	public AppSettings SearchPrefs() { return Settings; }

	public bool AutoSearch() { return IsAutoSearchEnabled(); }
}
