/*
 * Holds one XML-serializable group of settings: an enabled flag, an encoding switch and nested
 * option objects. The constructor turns the group on and gives each nested object a fresh default
 * instance.
 */
using System.Xml.Serialization;

internal sealed partial class ConfigurationSet : XmlItemBase, IXmlSerializable
{
    private bool _enabled;
    private bool _useAlternateEncoding;
    private ExtendedOptions _extendedOptions;
    private AppSettings _settings;
    private ListOptions _listOptions;
    private XmlIntValue _intValue;

    public ConfigurationSet() : base()
    {
        Enabled = true;
        Settings = new AppSettings();
        ListOptions = new ListOptions();
        IntValue = new XmlIntValue();
        ExtendedOptions = new ExtendedOptions();
    }
}
