/*
 * Lets a type write its state into a list of attribute entries.
 */
using System;
using System.Collections.Generic;

public interface IAttributeWritable
{
	void WriteAttributes(IList<AttributeEntry> attributes);
}
