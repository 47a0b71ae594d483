using System;
using System.Collections.Generic;
using System.Xml;

internal class StructuredFileLoader : LineFileLoader
{
	public StructuredFileLoader(IList<FieldDefinition> fields, XmlElement e) { throw new NotImplementedException(); }
}
