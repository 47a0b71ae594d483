using System;
using System.Xml;
using System.IO;
using Dict;

internal sealed class CodePointListLoader : LineFileLoader
{
    string filePath;
    int headerCheckDepth;

    public CodePointListLoader(XmlElement element)
    {
        string name = element.GetAttribute("file");
        SetListName(name.Length > 0 ? name : null);
        // A depth of zero or less means no leading lines are skipped.
        int depth = PluginManifest.GetIntAttribute(element, "depth");
        SetThreshold(depth > 0 ? depth : 0);
    }

    public string GetListName()
    {
        return filePath;
    }

    private void SetListName(string value)
    {
        filePath = value;
    }

    public int GetThreshold()
    {
        return headerCheckDepth;
    }

    private void SetThreshold(int value)
    {
        headerCheckDepth = value;
    }

    public override void Load(ElementSink reader, string[] defWords, StreamReader sr, PluginManifest lb)
    {
        // The list is named by the "file" attribute, or by the source file's name when that
        // attribute is absent. Membership is tracked across all known blocks.
        FilterOption<bool> occurrences = new FilterOption<bool>(GetListName() ?? Path.GetFileNameWithoutExtension(reader.SourcePath), RangeTypes.FromBlocks<bool>(BlockCatalog.GetRanges()));
        SourceDocument document = reader.Document;

        while (sr.Peek() != -1)
        {
            // A blank line is counted and passed over like a comment below.
            string line = sr.ReadLine().Trim();
            if (line == null)
            {
                break;
            }

            reader.NextLine();
            // Lines before the threshold line number are counted but not processed, so headers can
            // be skipped.
            if (reader.LineNumber >= GetThreshold())
            {
                foreach (Annotation rule in lb.Filters())
                    line = rule.Apply(line);

                line = LineFileLoader.Normalize(line, document);
                // Lines that are empty after normalization, or that start with '#', are treated as
                // comments.
                if (line.Length != 0 && line[0] != '#')
                {
                    foreach (int cp in CodePointParser.ToUTF32Array(line))
                    {
                        // Only characters that belong to a CJK Unihan block are recorded;
                        // duplicate characters simply set the same entry again.
                        if (BlockCatalog.GetBlock(cp) != UnihanBlock.NoneCjk)
                        {
                            occurrences.Set(cp, true);
                        }
                    }
                }
            }
        }
        // A file that yields no CJK characters adds nothing to the canvas.
        if (occurrences.Count == 0)
            return;

        reader.Canvas.AddSpecial(occurrences);
    }
}
