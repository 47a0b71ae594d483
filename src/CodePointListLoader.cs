/*
 * Reads a line-based character list into a true/false filter over the CJK block ranges and adds
 * that filter to the sink's canvas. The constructor takes the list name and a line threshold from
 * the XML element's "file" and "depth" attributes. Load counts every line but processes only those
 * at or past the threshold. Each processed line goes through the manifest's filters and
 * normalization, and comment lines are skipped. Every code point outside the NoneCjk block is
 * marked.
 */
using System;
using System.Xml;
using System.IO;
using Dict;

internal sealed class CodePointListLoader : LineFileLoader
{
    string listName;
    int threshold;

    public CodePointListLoader(XmlElement element)
    {
        string name = element.GetAttribute("file");
        // An empty "file" attribute becomes null, so Load falls back to the source file's name.
        SetListName(name.Length > 0 ? name : null);
        int depth = PluginManifest.GetIntAttribute(element, "depth");
        // A zero or negative depth is stored as 0.
        SetThreshold(depth > 0 ? depth : 0);
    }

    public string GetListName()
    {
        return listName;
    }

    private void SetListName(string value)
    {
        listName = value;
    }

    public int GetThreshold()
    {
        return threshold;
    }

    private void SetThreshold(int value)
    {
        threshold = value;
    }

    public override void Load(ElementSink sink, string[] defWords, StreamReader reader, PluginManifest manifest)
    {
        // The filter is named after the list name or, failing that, the source path without its
        // extension; for example "lists/common.txt" gives "common".
        FilterOption<bool> occurrences = new FilterOption<bool>(GetListName() ?? Path.GetFileNameWithoutExtension(sink.SourcePath), RangeTypes.FromBlocks<bool>(BlockCatalog.GetRanges()));
        SourceDocument document = sink.Document;

        while (reader.Peek() != -1)
        {
            // A blank line is counted and passed over like a comment below.
            string line = reader.ReadLine().Trim();
            if (line == null)
            {
                break;
            }

            sink.NextLine();
            // Lines below the threshold are still counted by NextLine but are otherwise ignored.
            if (sink.LineNumber >= GetThreshold())
            {
                // Filters run in the order the manifest yields them, and each one receives the
                // previous filter's output.
                foreach (Annotation rule in manifest.Filters())
                    line = rule.Apply(line);

                line = LineFileLoader.Normalize(line, document);
                if (line.Length != 0 && line[0] != '#')
                {
                    foreach (int cp in CodePointParser.ToUTF32Array(line))
                    {
                        // Marking the same code point twice leaves it true, so duplicates do no
                        // harm.
                        if (BlockCatalog.GetBlock(cp) != UnihanBlock.NoneCjk)
                        {
                            occurrences.Set(cp, true);
                        }
                    }
                }
            }
        }
        // If no CJK code point was found, nothing is added to the canvas.
        if (occurrences.Count == 0)
            return;

        sink.Canvas.AddSpecial(occurrences);
    }
}
