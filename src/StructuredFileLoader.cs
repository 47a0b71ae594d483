/*
 * Copies an XML source into an element sink. The constructor maps each field name to its position,
 * and Load hands the sink and that map to a DictXmlWriter, which then receives the document's root
 * subtree.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>An XML source in the entry markup that DictXmlWriter reads; cells name the fields.</summary>
internal class StructuredFileLoader : LineFileLoader
{
	private Dictionary<string, byte> dialects = new Dictionary<string, byte>();

	public StructuredFileLoader(IList<FieldDefinition> fields, XmlElement e)
	{
		// A duplicate name keeps the later position, and the byte cast wraps, so field 256 maps to
		// 0.
		for (int i = 0; i < fields.Count; i++)
			dialects[fields[i].GetName()] = (byte)i;
	}

	public override void Load(ElementSink sink, string[] defWords, StreamReader reader, PluginManifest manifest)
	{
		// Comments and processing instructions are dropped, DTDs are skipped and no resolver is
		// set, so nothing outside the reader is fetched.
		XmlReaderSettings settings = new XmlReaderSettings
		{
			IgnoreComments = true,
			IgnoreProcessingInstructions = true,
			DtdProcessing = DtdProcessing.Ignore,
			XmlResolver = null
		};
		using (XmlReader xml = XmlReader.Create(reader, settings))
		{
			DictXmlWriter writer = new DictXmlWriter(sink, dialects);
			xml.MoveToContent();
			writer.WriteStartDocument();
			writer.WriteNode(xml, true);
			writer.WriteEndDocument();
		}
	}
}
