/*
 * Serves content by splitting the URL path into a group name and an item path and looking both up
 * through the resolver stored by SetPackageSource. An item path returns the linked stream, with a
 * MIME type chosen from its file extension. A path that names only a group returns an XML summary
 * built from the group's header. A missing group or item returns a short plain-text message
 * instead of failing.
 */
using System;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;

[Guid("E00957BE-D0E1-4eb9-A025-7743FDC8B27F")]
internal sealed partial class ResourceProtocol : ProtocolHandler {

    #region Public Constructor
    /// <summary>
    /// A null protocol name makes the base class derive the name from this type; root-relative
    /// links are joined to the host name "/".
    /// </summary>
    public ResourceProtocol()
        : base("“", "/", null) {
    }
    #endregion

    /// <summary>
    /// CloseOutput is false so the MemoryStream stays open when the writer is disposed, letting
    /// GetStream rewind and return it.
    /// </summary>
    private static readonly XmlWriterSettings xmlWriterSettings = new XmlWriterSettings() {
        CloseOutput = false,
        Indent = false,
        OmitXmlDeclaration = true,
    };

    #region Public Methods
    /// <summary>
    /// Stores the resolver in a static field shared by all instances; it must be set before the
    /// first OpenStream, which uses it directly.
    /// </summary>
    public static void SetPackageSource(TokenResolver tokenResolver) {
        mapper = tokenResolver;
    }

    public override Stream OpenStream(string url, out string mimeType) {
        // Everything after the first colon is kept, less the slashes of the "scheme://" form the
        // handler builds, so the path begins with the group name. An index of 0 or less means
        // there is no group segment to look up.
        string path = url.Substring(url.IndexOf(':') + 1).TrimStart('/');

        int index = path.IndexOf('/');

        if (index < 1) {
            mimeType = "text/plain";

            return GetStream("“»’”≤∑¡–±Ì");
        }

        string hanziGroupName = path.Substring(0, index);

        AppContext hanziGroup = mapper.GetHanziGroup(hanziGroupName);

        if (hanziGroup == null) {
            mimeType = "text/plain";

            return GetStream("Group:" + hanziGroupName + "\" is not exists.");
        }

        // A path ending right after the slash, such as "grp/", has no item and yields the group
        // summary.
        if (index < path.Length - 1) {
            return GetStream(path.Substring(index + 1), hanziGroup, out mimeType);
        }
        else {
            mimeType = "text/plain";

            return GetStream(hanziGroup);
        }
    }

    /// <summary>
    /// The full item path is used for the link lookup, and the extension only picks the MIME type.
    /// It is compared in upper case, so "a.Svg" and "a.SVG" both give image/svg+xml.
    /// </summary>
    private static Stream GetStream(string path, AppContext hanziGroup, out string mimeType) {
        string extension = System.IO.Path.GetExtension(path).ToUpperInvariant();

        Link link = hanziGroup.GetUnihanIndex().GetLink(path);

        if (link == null) {
            mimeType = "text/plain";

            return GetStream("Hanzi:" + path + "\" is not exists.");
        }

        // XML and M3U items are served as text/plain, and unknown extensions fall back to
        // application/octet-stream.
        switch (extension) {
            case ".XML":
            case ".M3U":
                mimeType = "text/plain";
                break;
            case ".SVG":
                mimeType = "image/svg+xml";
                break;
            case ".WAV":
                mimeType = "audio/x-wav";
                break;
            case ".FLV":
                mimeType = "video/x-flv";
                break;
            case ".MP4":
                mimeType = "video/mp4";
                break;
            case ".3GP":
                mimeType = "video/3gpp";
                break;
            case ".JPG":
                mimeType = "image/jpeg";
                break;
            case ".PNG":
                mimeType = "image/png";
                break;
            default:
                mimeType = "application/octet-stream";
                break;
        }

        // The link's stream is returned unread; Start in the base handler copies and disposes it.
        return link.OpenRead();
    }

    /// <summary>
    /// Builds a group element holding a header with the name and a body filled by WriteGroupData,
    /// in memory.
    /// </summary>
    private static Stream GetStream(AppContext hanziGroup) {
        MemoryStream result = new MemoryStream();
        DictionaryFile groupSheet = hanziGroup.GetUnihanIndex();

        using (XmlWriter writer = XmlWriter.Create(result, xmlWriterSettings)) {
            PackageInfo groupSheetData = groupSheet.GetHeader();

            writer.WriteStartElement("group");

            writer.WriteStartElement("header");
            writer.WriteElementString("name", groupSheetData.GetName());
            writer.WriteEndElement();

            writer.WriteStartElement("body");
            WriteGroupData(writer, groupSheetData);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        // The using block has already disposed the writer, flushing its output, so rewinding here
        // lets the reader start at the first byte.
        result.Position = 0L;

        return result;
    }

    /// <summary>
    /// Writes each optional header field as a data element only when it is non-empty. Source is
    /// split by NumberText.SplitBySeparators into one data element per piece, and each keyword
    /// becomes a string element whose name attribute joins a fixed prefix, the group name and the
    /// keyword.
    /// </summary>
    private static void WriteGroupData(XmlWriter writer, PackageInfo groupSheetData) {
        writer.WriteElementString("name", groupSheetData.GetName());
        writer.WriteStartElement("string");
        {
            writer.WriteStartElement("data");
            writer.WriteAttributeString("name", @"企业@http://" + groupSheetData.GetName());
            writer.WriteString("企业");
            writer.WriteEndElement();
        }
        writer.WriteEndElement();


        if (!String.IsNullOrEmpty(groupSheetData.GetLabel())) {
            writer.WriteElementString("data", "初始化语法:" + groupSheetData.GetLabel());
        }

        if (!String.IsNullOrEmpty(groupSheetData.GetNotes())) {
            writer.WriteElementString("data", "清理语法:" + groupSheetData.GetNotes());
        }

        if (!String.IsNullOrEmpty(groupSheetData.GetCategory())) {
            writer.WriteElementString("data", "比对1:" + groupSheetData.GetCategory());
        }

        if (!String.IsNullOrEmpty(groupSheetData.GetCreated())) {
            writer.WriteElementString("data", "比对2:" + groupSheetData.GetCreated());
        }

        if (!String.IsNullOrEmpty(groupSheetData.GetSource())) {
            writer.WriteElementString("data", "ordinal:");
            writer.WriteStartElement("string");
            string[] synonyms = NumberText.SplitBySeparators(groupSheetData.GetSource());
            foreach (string synonym in synonyms) {
                writer.WriteElementString("data", synonym);
            }
            writer.WriteEndElement();
        }

        // The HasItems check keeps an empty keyword list from producing a bare string_array
        // element.
        if (CollectionHelper.HasItems<string>(groupSheetData.GetKeywords())) {
            writer.WriteStartElement("string_array");
            foreach (string schema in groupSheetData.GetKeywords()) {
                writer.WriteStartElement("string");
                {
                    writer.WriteStartElement("data");
                    writer.WriteAttributeString("name", "“" + "://" + groupSheetData.GetName() + "/" + schema);
                    writer.WriteString(LinkBuilder.GetText(schema));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Message text uses Encoding.Default rather than the UTF-8 of the base error page, so the
    /// bytes for non-ASCII names depend on the runtime's default encoding.
    /// </summary>
    private static MemoryStream GetStream(string content) {
        return new MemoryStream(System.Text.Encoding.Default.GetBytes(content));
    }
    #endregion
}
