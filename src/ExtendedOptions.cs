/*
 * Holds six boolean flags and one SearchOptions instance, and reads or writes all of them as keyed
 * values under a single XML element through XmlValueIO. ReadXml and WriteXml use the same keys in
 * the same order with the same fallback value for each key, so the two methods must change
 * together. ReadXml updates the existing SearchOptions through GetSettings rather than replacing
 * it. Values whose element is not found on reading keep whatever the object already held.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

sealed class ExtendedOptions : XmlItemBase, System.Xml.Serialization.IXmlSerializable
{
    bool firstOption;

    bool secondOption;

    bool thirdOption;

    bool fourthOption;

    bool fifthOption;

    bool sixthOption;

    /// <summary>
    /// Assigned only by the constructor through the private SetSettings, so after construction it
    /// is never null and is never swapped for another instance.
    /// </summary>
    SearchOptions settings;

    /// <summary>
    /// Only the fourth flag starts true; the other five start false until ReadXml or a setter
    /// changes them.
    /// </summary>
    public ExtendedOptions()
    {
        SetFourthOption(true);
        SetSettings(new SearchOptions());
    }

    public bool GetFirstOption()
    {
        return firstOption;
    }

    public void SetFirstOption(bool value)
    {
        firstOption = value;
    }

    public bool GetSecondOption()
    {
        return secondOption;
    }

    public void SetSecondOption(bool value)
    {
        secondOption = value;
    }

    public bool GetThirdOption()
    {
        return thirdOption;
    }

    public void SetThirdOption(bool value)
    {
        thirdOption = value;
    }

    public bool GetFourthOption()
    {
        return fourthOption;
    }

    public void SetFourthOption(bool value)
    {
        fourthOption = value;
    }

    public bool GetFifthOption()
    {
        return fifthOption;
    }

    public void SetFifthOption(bool value)
    {
        fifthOption = value;
    }

    public bool GetSixthOption()
    {
        return sixthOption;
    }

    public void SetSixthOption(bool value)
    {
        sixthOption = value;
    }

    public SearchOptions GetSettings()
    {
        return settings;
    }

    void SetSettings(SearchOptions value)
    {
        settings = value;
    }

    /// <summary>
    /// Returning null follows the IXmlSerializable convention of supplying no schema.
    /// </summary>
    XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema()
    {
        return null;
    }

    void System.Xml.Serialization.IXmlSerializable.ReadXml(XmlReader reader)
    {
        XmlDocument document = new XmlDocument();
        // With the resolver cleared, the document does not fetch external DTDs or entities while
        // loading.
        document.XmlResolver = null;
        document.Load(reader);
        // The root name is used as an XPath relative to the document, so it matches only a
        // document element with exactly that name.
        XmlElement element = document.SelectSingleNode(RootElementName()) as XmlElement;
        // If the element is absent, every flag and setting keeps its current value.
        if (element != null)
        {
            // The last argument is the value XmlValueIO falls back to for this key; it is false
            // for the first three flags and true for the fourth to sixth.
            SetThirdOption(XmlValueIO.ReadValue(element, StringResolver.ResolveString(1755078325), false));
            SetFirstOption(XmlValueIO.ReadValue(element, StringResolver.ResolveString(1755078276), false));
            SetSecondOption(XmlValueIO.ReadValue(element, StringResolver.ResolveString(1755078292), false));
            SetFourthOption(XmlValueIO.ReadValue(element, StringResolver.ResolveString(1755078502), true));
            SetFifthOption(XmlValueIO.ReadValue(element, StringResolver.ResolveString(1755078519), true));
            SetSixthOption(XmlValueIO.ReadValue(element, StringResolver.ResolveString(1755078489), true));
            GetSettings().SetMatchStart(XmlValueIO.ReadValue(element, StringResolver.ResolveString(1755078447), false));
            GetSettings().SetMatchEnd(XmlValueIO.ReadValue(element, StringResolver.ResolveString(1755078452), false));
            // The integer read is narrowed to a byte without a range check, so a stored 300
            // becomes 44 and a negative value wraps as well.
            GetSettings().SetMinLength((byte)XmlValueIO.ReadValue(element, StringResolver.ResolveString(1755078429), 0));
            GetSettings().SetMaxLength((byte)XmlValueIO.ReadValue(element, StringResolver.ResolveString(1755078629), 0));
            GetSettings().SetUseVariants(XmlValueIO.ReadValue(element, StringResolver.ResolveString(1755078605), true));
            GetSettings().SetUseSemanticVariants(XmlValueIO.ReadValue(element, StringResolver.ResolveString(1755078569), true));
        }
    }

    /// <summary>
    /// Writes one element named by RootElementName, containing the same keys and defaults that
    /// ReadXml expects.
    /// </summary>
    void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
    {
        writer.WriteStartElement(RootElementName());
        XmlValueIO.WriteValue(writer, StringResolver.ResolveString(1755078325), GetThirdOption(), false);
        XmlValueIO.WriteValue(writer, StringResolver.ResolveString(1755078276), GetFirstOption(), false);
        XmlValueIO.WriteValue(writer, StringResolver.ResolveString(1755078292), GetSecondOption(), false);
        XmlValueIO.WriteValue(writer, StringResolver.ResolveString(1755078502), GetFourthOption(), true);
        XmlValueIO.WriteValue(writer, StringResolver.ResolveString(1755078519), GetFifthOption(), true);
        XmlValueIO.WriteValue(writer, StringResolver.ResolveString(1755078489), GetSixthOption(), true);
        XmlValueIO.WriteValue(writer, StringResolver.ResolveString(1755078447), GetSettings().GetMatchStart(), false);
        XmlValueIO.WriteValue(writer, StringResolver.ResolveString(1755078452), GetSettings().GetMatchEnd(), false);
        // The byte lengths are widened to int so they use the same XmlValueIO overload as the int
        // read in ReadXml.
        XmlValueIO.WriteValue(writer, StringResolver.ResolveString(1755078429), (int)GetSettings().GetMinLength(), 0);
        XmlValueIO.WriteValue(writer, StringResolver.ResolveString(1755078629), (int)GetSettings().GetMaxLength(), 0);
        XmlValueIO.WriteValue(writer, StringResolver.ResolveString(1755078605), GetSettings().GetUseVariants(), true);
        XmlValueIO.WriteValue(writer, StringResolver.ResolveString(1755078569), GetSettings().GetUseSemanticVariants(), true);
        writer.WriteEndElement();
    }

    /// <summary>
    /// Used by both ReadXml and WriteXml, so changing it changes the element that both read and
    /// write.
    /// </summary>
    public string RootElementName()
    {
        return StringResolver.ResolveString(1755078578);
    }
}
