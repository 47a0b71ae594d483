using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

/// <summary>
/// Two flags stored under a single root element.
/// </summary>
sealed class ListOptions : XmlItemBase, System.Xml.Serialization.IXmlSerializable
{
    bool firstFlag;

    bool secondFlag;

    public ListOptions()
    {
    }

    public bool GetFirstFlag()
    {
        return firstFlag;
    }

    public void SetFirstFlag(bool value)
    {
        firstFlag = value;
    }

    public bool GetSecondFlag()
    {
        return secondFlag;
    }

    public void SetSecondFlag(bool value)
    {
        secondFlag = value;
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
        XmlDocument document = new XmlDocument();
        // No resolver, so external entities and DTD references are not fetched while loading.
        document.XmlResolver = null;
        document.Load(reader);
        // A missing root element leaves both flags unchanged rather than resetting them.
        XmlElement element = document.SelectSingleNode(RootElementName()) as XmlElement;
        if (element != null)
        {
            // Flags absent from the element fall back to false, matching the defaults passed on
            // write.
            SetFirstFlag(XmlValueIO.ReadValue(element, StringResolver.ResolveString(1755078367), false));
            SetSecondFlag(XmlValueIO.ReadValue(element, StringResolver.ResolveString(1755078317), false));
        }
    }

    public void WriteXml(System.Xml.XmlWriter writer)
    {
        writer.WriteStartElement(RootElementName());
        XmlValueIO.WriteValue(writer, StringResolver.ResolveString(1755078367), GetFirstFlag(), false);
        XmlValueIO.WriteValue(writer, StringResolver.ResolveString(1755078317), GetSecondFlag(), false);
        writer.WriteEndElement();
    }
}
