using System;
using System.Collections.Generic;
using System.Xml;

internal class TableFileLoader : LineFileLoader
{
	public TableFileLoader(IList<FieldDefinition> fields, XmlElement e) { throw new NotImplementedException(); }
}
