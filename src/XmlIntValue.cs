/*
 * Serializes one int as an element named by ElementName that holds a single named child element.
 * ReadXml loads the reader into an XmlDocument, finds that element and reads the child through
 * XmlValueIO.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

internal sealed class XmlIntValue : XmlItemBase, IXmlSerializable
{
	private int storedValue;

	public XmlIntValue()
		: base()
	{
	}

	public int StoredValue()
	{
		return this.storedValue;
	}

	public void SetStoredValue( int value )
	{
		this.storedValue = value;
	}

	public string ElementName
	{
		get { return StringResolver.ResolveString(1755070725); }
	}

	#region IXmlSerializable Members

	System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema()
	{
		return null;
	}

	void IXmlSerializable.ReadXml( XmlReader r )
	{
		// The reader holds this element alone (ConfigurationSet.ReadItem), so it is the document's
		// root; external entities are not resolved.
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;

		doc.Load( r );

		XmlElement e =
			doc.SelectSingleNode( this.ElementName ) as XmlElement;

		// A missing element leaves the stored value unchanged.
		if (e == null)
			return;

		this.SetStoredValue( XmlValueIO.GetIntElementValue( e, StringResolver.ResolveString(1755070743), 0 ) );
	}

	void IXmlSerializable.WriteXml( XmlWriter w )
	{
		w.WriteStartElement( this.ElementName );
		{
			// Writes the same child name that ReadXml reads, so the output reads back in.
			XmlValueIO.WriteIntElement( w, StringResolver.ResolveString(1755070743), this.StoredValue() );
		}
		w.WriteEndElement();
	}

	#endregion
}
