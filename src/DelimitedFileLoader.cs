using System;
using System.Collections.Generic;
using System.Xml;

internal class DelimitedFileLoader : LineFileLoader
{
	public DelimitedFileLoader(IList<FieldDefinition> fields, XmlElement e) { throw new NotImplementedException(); }
}
