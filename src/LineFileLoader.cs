using System;
using System.IO;

internal abstract class LineFileLoader
{
	public virtual void Load(ElementSink sink, string[] defWords, StreamReader reader, PluginManifest manifest) { throw new NotImplementedException(); }
	public static string Normalize(string line, SourceDocument document) { throw new NotImplementedException(); }
}
