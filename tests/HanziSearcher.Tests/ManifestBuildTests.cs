/*
 * Builds dictionary files from package manifests and reads them back. Build writes the manifest
 * either as a plain XML file or into a zip archive, beside the given files, which come as
 * alternating name and content pairs. Plain manifests are loaded first, and their files are then
 * written where the loaded package resolves them. Cells flattens an entry into "field:text" items
 * joined by "|": a single code point is looked up by value, and any other key goes through the
 * string index. The last two tests check that a failed build leaves no file behind and that an
 * earlier build stays intact.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Ionic.Zip;
using Xunit;

public class ManifestBuildTests
{
    // Writes a manifest and the given files where the package resolves them (its directory text
    // ends with the separator's token), or into an archive; builds its dictionary into a folder
    // beside it and opens the result.
    private static DictionaryFile Build(bool archive, string manifest, params string[] files)
    {
        string folder = Path.Combine(Path.GetTempPath(), "manifest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        // For an archive, the package file holds the manifest itself under a fixed entry name.
        string manifestPath = Path.Combine(folder, archive ? "pkgS1755067399" : "manifest.xml");
        if (archive)
        {
            using (ZipFile zip = new ZipFile())
            {
                zip.AddEntry("S1755112102", Encoding.UTF8.GetBytes(manifest));
                // Files come in name and content pairs, so an odd number of arguments would throw
                // at files[i + 1].
                for (int i = 0; i < files.Length; i += 2)
                    zip.AddEntry(files[i], Encoding.UTF8.GetBytes(files[i + 1]));
                zip.Save(manifestPath);
            }
        }
        else
            File.WriteAllText(manifestPath, manifest, Encoding.UTF8);
        PluginManifest package = PluginManifest.Load(manifestPath);
        // Plain files can only be placed after Load, because their paths come from the loaded
        // package's ResolvePath.
        for (int i = 0; i < files.Length && !archive; i += 2)
            File.WriteAllText(package.ResolvePath(files[i]), files[i + 1], new UTF8Encoding(false));
        string path = package.Build(Path.Combine(folder, "out"));
        // Named with the extension the dictionary folder's scan looks for.
        Assert.Equal(Path.Combine(folder, "out", "pkg" + Path.GetExtension(DictionaryFile.DefaultFilePath)), path);
        return DictionaryFile.OpenRead(path);
    }

    private static string Manifest(string body)
    {
        // This declares two fields in order, def and note, which become field indexes 0 and 1 in
        // the built entries.
        return "<package S1755084548=\"pkg\" S1755112439=\"Label\" S1755112406=\"S1755086425\">"
            + "<S1755118993 S1755084773=\"def\"/><S1755118993 S1755084773=\"note\"/>" + body + "</package>";
    }

    // The cells of a character's entry, or of a word's.
    private static string Cells(DictionaryFile file, string key)
    {
        IList<DataEntry> entries;
        // The check tells a single character from a word. ConvertToUtf32 reads a surrogate pair as
        // one code point.
        if (CodePointParser.IsSingleCodePoint(key))
            entries = file.LookupEntry(char.ConvertToUtf32(key, 0)).GetDataEntries();
        else
        {
            List<EntryItem> items = new List<EntryItem>();
            file.CollectStringEntries(new NamedToken(key, new SearchOptions()), items);
            // Only the first string entry that matches is used.
            entries = items.Count == 0 ? null : items[0].GetDataEntries();
        }
        // A null result means the key has no entry, which is how tests assert that a key was
        // excluded.
        if (entries == null)
            return null;
        List<string> cells = new List<string>();
        foreach (DataEntry entry in entries)
            cells.Add(entry.GetFieldIndex() + ":" + entry.GetText());
        return string.Join("|", cells);
    }

    [Fact]
    public void TableSourceGivesHeaderEntriesWordsAndEmbeddedFiles()
    {
        using (DictionaryFile file = Build(false, Manifest(
                "<S1755118685 S1755054228=\"page.htm\"/><S1755118685 S1755054228=\"/etc/hosts\"/>"
                + "<S1755118821 S1755086704=\"table.txt\" S1755063100=\"utf-8\"><S1755111657 field=\"def\"/><S1755111657 field=\"2\"/></S1755118821>"),
            "table.txt", "# comment\n字\tcharacter\tnote one\n词语\tword\n",
            "page.htm", "<p>page</p>"))
        {
            PackageInfo header = file.GetHeader();
            Assert.Equal("pkg", header.GetName());
            Assert.Equal("Label", header.GetLabel());
            // The first entry's name is a fixed prefix followed by the hash of the package name.
            Assert.Equal("S1755112878" + HashFunctions.Compute("pkg"), header.GetEntries()[0].GetEntryName());
            Assert.Equal(new[] { "def", "note" }, new[] { header.GetGroups()[0].GetName(), header.GetGroups()[1].GetName() });
            // The rooted path leaves the package folder, so that entry is dropped.
            Assert.Equal(new[] { "page.htm" }, header.GetKeywords());
            Assert.Equal("<p>page</p>", Encoding.UTF8.GetString(file.GetLink("page.htm").GetData()));
            // The column mapped by field "2" lands at index 1, so numeric field names count from
            // one: "note one" becomes "1:note one".
            Assert.Equal("0:character|1:note one", Cells(file, "字"));
            // The word's row has no second column, so its entry holds a single cell.
            Assert.Equal("0:word", Cells(file, "词语"));
            Assert.Equal(2, file.GetStringIndexCount());
        }
    }

    [Fact]
    public void DelimitedSourceAppliesFiltersAndExcludes()
    {
        // Rows split at "=", and the value goes to the note field at index 1. The pattern \s*;.*$
        // then cuts "first ; remark" down to "first".
        using (DictionaryFile file = Build(false, Manifest(
                "<S1755118821 S1755086704=\"pairs.txt\"><S1755056101 separator=\"=\" field=\"note\"/><filter pattern=\"\\s*;.*$\" replace=\"\"/></S1755118821>"
                + "<S1755119044 S1755086704=\"skip.txt\"/>"),
            "pairs.txt", "甲=first ; remark\n乙 = second\n丙=third\n丁\n",
            "skip.txt", "# excluded keys\n丙\n"))
        {
            Assert.Equal("1:first", Cells(file, "甲"));
            // The spaces around the separator are dropped from both key and value.
            Assert.Equal("1:second", Cells(file, "乙"));
            Assert.Null(Cells(file, "丙"));
            // Only 甲 and 乙 count. 丙 is excluded by skip.txt, and 丁 has no separator or value.
            Assert.Equal(2, file.GetStringIndexCount());
        }
    }

    [Fact]
    public void StructuredSourceInArchiveKeepsCellMarkup()
    {
        // The source sits inside the zip archive, so it is read from the package rather than from
        // disk.
        using (DictionaryFile file = Build(true, Manifest("<S1755118821 S1755086704=\"entries.xml\"><S1755118932/></S1755118821>"),
            "entries.xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<abook>\n  <dialect title=\"水\">\n"
                + "    <leftMargin Name=\"def\">water <b>H<sub>2</sub>O</b></leftMargin>\n    <leftMargin Name=\"2\">note</leftMargin>\n  </dialect>\n"
                + "  <!-- comment -->\n  <dialect title=\"火山\"><leftMargin Name=\"1\">volcano</leftMargin></dialect>\n</abook>\n"))
        {
            // The inner markup of a cell is kept as written. The element named "2" maps to index
            // 1, and "1" maps to index 0.
            Assert.Equal("0:water <b>H<sub>2</sub>O</b>|1:note", Cells(file, "水"));
            Assert.Equal("0:volcano", Cells(file, "火山"));
        }
    }

    [Fact]
    public void CharacterListSourceBecomesFilter()
    {
        using (DictionaryFile file = Build(false, Manifest("<S1755118821 S1755086704=\"list.txt\" S1755114177=\"1\" file=\"common\" depth=\"1\"/>"
                + "<S1755118821 S1755086704=\"more.txt\" S1755114177=\"1\"/>"),
            "list.txt", "表头\n中文\n# 字\nA 國\n\n后\n", "more.txt", "后\n"))
        {
            // Each character list becomes its own typed block; here there are two.
            Assert.Equal(2, file.GetTypedBlockCount());
            FilterOption<bool> filter = file.ReadTypedBlock<bool>(0);
            Assert.Equal("common", filter.GetName());
            // A blank line is passed over like the comment line, and the header line is left out.
            Assert.True(filter.Matches('中') && filter.Matches('文') && filter.Matches('國') && filter.Matches('后'));
            Assert.False(filter.Matches('表') || filter.Matches('字'));
            // A list without a name is named after its file.
            Assert.EndsWith("S1755066219more", file.ReadTypedBlock<bool>(1).GetName());
        }
    }

    [Fact]
    public void AFailedBuildLeavesNoFileAndKeepsTheEarlierBuild()
    {
        string folder = Path.Combine(Path.GetTempPath(), "manifest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        string manifest = Path.Combine(folder, "manifest.xml");
        File.WriteAllText(manifest, Manifest("<S1755118821 S1755086704=\"table.txt\"><S1755111657/></S1755118821>"));
        string output = Path.Combine(folder, "out");
        // The table file does not exist, so Build throws, and the output folder exists but holds
        // no file.
        Assert.Throws<FileNotFoundException>(() => PluginManifest.Load(manifest).Build(output));
        Assert.Empty(Directory.GetFiles(output));

        string table = PluginManifest.Load(manifest).ResolvePath("table.txt");
        File.WriteAllText(table, "字\tcharacter\n");
        // Each step loads the manifest afresh. This successful build gives the bytes the later
        // failure must not disturb.
        byte[] built = File.ReadAllBytes(PluginManifest.Load(manifest).Build(output));
        File.Delete(table);
        Assert.Throws<FileNotFoundException>(() => PluginManifest.Load(manifest).Build(output));
        // After the second failure, exactly one file remains, byte for byte the earlier build.
        Assert.Equal(built, File.ReadAllBytes(Assert.Single(Directory.GetFiles(output))));
    }

    [Fact]
    public void ManifestWithoutSourceOrWithPayloadOutsideItsFolderIsRefused()
    {
        string folder = Path.Combine(Path.GetTempPath(), "manifest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, "manifest.xml");
        File.WriteAllText(path, Manifest(""));
        // A manifest with no source element is refused at Load, with a fixed message.
        Assert.Equal("S1755118797", Assert.Throws<DataFormatException>(() => PluginManifest.Load(path)).Message);
        // A package-level attribute naming a rooted path outside the folder is refused at Load
        // with a different message.
        File.WriteAllText(path, Manifest("<S1755118821 S1755086704=\"t.txt\"><S1755111657/></S1755118821>").Replace("<package ", "<package S1755077940=\"/etc/hosts\" "));
        Assert.Equal("S1755118594", Assert.Throws<DataFormatException>(() => PluginManifest.Load(path)).Message);
    }
}
