/*
 * Holds two boolean list settings and reads or writes them under a single XML element through
 * XmlValueIO, in the same way as ExtendedOptions.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

sealed class ListOptions : XmlItemBase, System.Xml.Serialization.IXmlSerializable
{
    bool autoSearch;

    bool clickCopies;

    public ListOptions()
    {
    }

    public bool GetAutoSearch()
    {
        return autoSearch;
    }

    public void SetAutoSearch(bool value)
    {
        autoSearch = value;
    }

    public bool GetClickCopies()
    {
        return clickCopies;
    }

    public void SetClickCopies(bool value)
    {
        clickCopies = value;
    }

    public string RootElementName()
    {
        return StringResolver.ResolveString(1755078336);
    }

    public XmlSchema GetSchema()
    {
        return null;
    }

    public void ReadXml(XmlReader reader)
    {
        // The reader is parsed into a document with external resolution turned off, and only a
        // root element with the matching name is read.
        XmlDocument document = new XmlDocument();
        document.XmlResolver = null;
        document.Load(reader);
        XmlElement element = document.SelectSingleNode(RootElementName()) as XmlElement;
        // When that element is missing, both flags keep their current values.
        if (element != null)
        {
            SetAutoSearch(XmlValueIO.ReadValue(element, StringResolver.ResolveString(1755078367), false));
            SetClickCopies(XmlValueIO.ReadValue(element, StringResolver.ResolveString(1755078317), false));
        }
    }

    public void WriteXml(System.Xml.XmlWriter writer)
    {
        writer.WriteStartElement(RootElementName());
        // Keys and false defaults match ReadXml, so a key changed here must also change there.
        XmlValueIO.WriteValue(writer, StringResolver.ResolveString(1755078367), GetAutoSearch(), false);
        XmlValueIO.WriteValue(writer, StringResolver.ResolveString(1755078317), GetClickCopies(), false);
        writer.WriteEndElement();
    }
}
