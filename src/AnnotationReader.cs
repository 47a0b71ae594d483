using System;
using System.Collections.Generic;
using System.Xml;

internal static class AnnotationReader
{
	public static void ReadAll(XmlElement element, IList<Annotation> target) { throw new NotImplementedException(); }
}
