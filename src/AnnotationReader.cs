using System.Collections.Generic;
using System.Xml;

internal static class AnnotationReader
{
	/// <summary>Reads the filter children of an element; a filter with no pattern is skipped.</summary>
	public static void ReadAll(XmlElement element, IList<Annotation> target)
	{
		foreach (XmlElement child in element.SelectNodes("filter"))
		{
			string pattern = child.GetAttribute("pattern");
			if (pattern.Length != 0)
				target.Add(new Annotation(pattern, child.GetAttribute("replace")));
		}
	}
}
