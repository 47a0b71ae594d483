using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class DictionaryFileTests : IDisposable
{
    private readonly string path = Path.Combine(Path.GetTempPath(), "dict-" + Guid.NewGuid().ToString("N") + ".hzx");

    public void Dispose()
    {
        File.Delete(path);
    }

    private static DataEntry[] Entries(params string[] texts)
    {
        return texts.Select((t, i) => new DataEntry((byte)i, t)).ToArray();
    }

    private static string[] Texts(IEnumerable<DataEntry> entries)
    {
        return entries.Select(e => e.GetText()).ToArray();
    }

    private static PackageInfo NewHeader()
    {
        PackageInfo info = new PackageInfo("test", "Test dictionary", "cat", "src");
        info.GetEntries().Add(new MetaEntry("entry", "Entry"));
        info.GetGroups().Add(new FieldDefinition("reading", "entry", "Reading", "color:red"));
        info.GetGroups().Add(new FieldDefinition("meaning", "entry", "Meaning", ""));
        return info;
    }

    // Several entries by code point and by word, a link and a typed block, saved through Dispose.
    private void WriteSample()
    {
        using (DictionaryFile file = DictionaryFile.Create(path, NewHeader()))
        {
            file.AddKeyEntries(0x4E2D, Entries("zhong1", "middle"));
            file.AddKeyEntries(0x6587, Entries("wen2", "writing"));
            file.AddStringKey("中文", Entries("zhong1 wen2", "Chinese"));
            file.AddStringKeys(new[] { "文字", "字" }, Entries("wen2 zi4", "script"));
            file.AddLink(new Link("Data/a.bin", new byte[] { 1, 2, 3 }));
            FilterOption<bool> common = new FilterOption<bool>("common", RangeTypes.FromBlocks<bool>(BlockCatalog.GetRanges()));
            common.Set(0x4E2D, true);
            common.Set(0x3400, true);
            common.Set(0x4E00, true);
            file.WriteTypedBlock(common);
        }
    }

    [Fact]
    public void CreateSaveOpenAndLookUp()
    {
        WriteSample();
        using (DictionaryFile file = DictionaryFile.OpenRead(path))
        {
            Assert.Equal(new[] { "zhong1", "middle" }, Texts(file.LookupEntry(0x4E2D).GetDataEntries()));
            Assert.Equal(new[] { "wen2", "writing" }, Texts(file.LookupEntry(0x6587).GetDataEntries()));
            // No key entry: the string index is tried with the character as text.
            Assert.Equal(new[] { "wen2 zi4", "script" }, Texts(file.LookupEntry(0x5B57).GetDataEntries()));
            Assert.Null(file.LookupEntry(0x4E00).GetDataEntries());
            Assert.True(file.HasSection(ItemFlag.CharacterIndex) && file.HasSection(ItemFlag.StringIndex) && file.HasSection(ItemFlag.Links));
            Assert.False(file.HasSection(ItemFlag.Records));
            Assert.Equal(2, file.GetKeyIndexCount());
            Assert.Equal(3, file.GetStringIndexCount());
        }
    }

    [Fact]
    public void ReadsHeaderLinkAndTypedBlock()
    {
        WriteSample();
        using (DictionaryFile file = DictionaryFile.OpenRead(path))
        {
            PackageInfo info = file.GetHeader();
            Assert.Equal("Test dictionary", info.GetTitle());
            Assert.Equal("Entry", info.GetEntries()[0].GetEntryValue());
            Assert.Equal(new[] { "reading", "meaning" }, info.GetGroups().Select(g => g.GetName()).ToArray());
            Assert.Equal("color:red", info.GetGroups()[0].GetStyle());
            Assert.Contains("Unified：區2", info.GetTags());
            Assert.Equal(new byte[] { 1, 2, 3 }, file.GetLink("Data/a.bin").GetData());
            Assert.Null(file.GetLink("Data/b.bin"));
            Assert.True(file.HasSection(ItemFlag.StringTable));
            Assert.Equal(1, file.GetTypedBlockCount());
            FilterOption<bool> common = file.ReadTypedBlock<bool>(0);
            Assert.Equal("common", common.GetName());
            Assert.True(common.Matches(0x4E2D) && common.Matches(0x3400) && common.Matches(0x4E00));
            Assert.Equal(3, common.Count);
            Assert.False(common.Matches(0x4E2E));
        }
    }

    // A short block keeps two bytes for each code point; 300 sets both of its bytes.
    [Fact]
    public void ReadsShortTypedBlock()
    {
        using (DictionaryFile file = DictionaryFile.Create(path, NewHeader()))
        {
            FilterOption<short> counts = new FilterOption<short>("counts", RangeTypes.FromBlocks<short>(new[] { new IndexRange("u", 0x4E00, 0x100) }));
            counts.Set(0x4E01, 300);
            counts.Set(0x4EFF, 7);
            file.WriteTypedBlock(counts);
        }
        using (DictionaryFile file = DictionaryFile.OpenRead(path))
        {
            FilterOption<short> counts = file.ReadTypedBlock<short>(0);
            Assert.Equal(2, counts.Count);
            Assert.Equal(new short[] { 300, 7 }, new[] { counts.GetItems()[0].Get(0x4E01), counts.GetItems()[0].Get(0x4EFF) });
            Assert.False(counts.Matches(0x4F00) || counts.GetItems()[0].Covers(0x4F00));
        }
    }

    [Fact]
    public void CollectsExactWord()
    {
        WriteSample();
        using (DictionaryFile file = DictionaryFile.OpenRead(path))
        {
            List<EntryItem> items = new List<EntryItem>();
            file.CollectStringEntries(new NamedToken("文字", new SearchOptions()), items);
            Assert.Equal(new[] { "wen2 zi4", "script" }, Texts(items.Single().GetDataEntries()));
            file.CollectStringEntries(new NamedToken("字文", new SearchOptions()), items);
            Assert.Single(items);
        }
    }

    // Small blocks close past 40 bytes or at 4 groups, so the entries spread over several blocks
    // and slots; with 8 index bits one block holds 256 groups. Each key must find its own group.
    [Theory]
    [InlineData(2, 40, 20)]
    [InlineData(8, 0x8000, 256)]
    public void PacksBlocksAcrossTheLimit(int indexBits, int limit, int count)
    {
        using (DictionaryFile file = DictionaryFile.Create(path, NewHeader()))
        {
            file.SetIndexBits(indexBits);
            file.SetBlockSizeLimit(limit);
            for (int i = 0; i < count; i++)
                file.AddKeyEntries(0x4E00 + i, Entries("entry " + i, new string('x', i % 3 == 0 ? 50 : 1)));
        }
        using (DictionaryFile file = DictionaryFile.OpenRead(path))
        {
            for (int i = 0; i < count; i++)
                Assert.Equal("entry " + i, file.LookupEntry(0x4E00 + i).GetDataEntries()[0].GetText());
        }
    }

    // Equal one-letter entries compress so well that the packed keys outgrow the file length,
    // which the index cells must still hold.
    [Fact]
    public void KeepsKeysLargerThanTheFile()
    {
        using (DictionaryFile file = DictionaryFile.Create(path, NewHeader()))
        {
            for (int i = 0; i < 300; i++)
                file.AddKeyEntries(0x4E00 + i, Entries("x"));
        }
        using (DictionaryFile file = DictionaryFile.OpenRead(path))
        {
            Assert.Equal("x", file.LookupEntry(0x4E00 + 299).GetDataEntries()[0].GetText());
        }
    }

    // Code points with two keys each are stored as pointers to their sequences. The wide first
    // range pushes the second range's sequences past 64 KB, further than the file reached when
    // saving began.
    [Fact]
    public void PointsPastTheFileLengthAtSave()
    {
        using (DictionaryFile file = DictionaryFile.Create(path, NewHeader()))
        {
            for (int cp = 0x4E00; cp < 0x9FA5; cp += 60)
                for (int i = 0; i < 2; i++)
                    file.AddKeyEntries(cp, Entries("k" + i));
            file.AddKeyEntries(0x3400, Entries("a"));
            file.AddKeyEntries(0x3400, Entries("b"));
        }
        using (DictionaryFile file = DictionaryFile.OpenRead(path))
        {
            Assert.True(new FileInfo(path).Length > 0x10000);
            Assert.Equal(new[] { "a", "b" }, Texts(file.LookupEntry(0x3400).GetDataEntries()));
            Assert.Equal(new[] { "k0", "k1" }, Texts(file.LookupEntry(0x4E00 + 60).GetDataEntries()));
        }
    }

    // A dense range, a range sparse enough to move to the sparse block, a code point outside
    // every range, and code points with two and with four keys.
    [Fact]
    public void LooksUpKeysAcrossRanges()
    {
        int[] codePoints = { 0x4E00, 0x4E05, 0x9FA5, 0x20000, 0x20300, 0x41, 0xF900 };
        using (DictionaryFile file = DictionaryFile.Create(path, NewHeader()))
        {
            foreach (int cp in codePoints)
                file.AddKeyEntries(cp, Entries("U+" + cp.ToString("X")));
            file.AddKeyEntries(0x4E05, Entries("second"));
            file.AddKeyEntries(0x41, Entries("second"));
            for (int i = 0; i < 3; i++)
                file.AddKeyEntries(0x9FA5, Entries("more " + i));
        }
        using (DictionaryFile file = DictionaryFile.OpenRead(path))
        {
            foreach (int cp in new[] { 0x4E00, 0x20000, 0x20300, 0xF900 })
                Assert.Equal(new[] { "U+" + cp.ToString("X") }, Texts(file.LookupEntry(cp).GetDataEntries()));
            Assert.Equal(new[] { "U+4E05", "second" }, Texts(file.LookupEntry(0x4E05).GetDataEntries()));
            Assert.Equal(new[] { "U+41", "second" }, Texts(file.LookupEntry(0x41).GetDataEntries()));
            Assert.Equal(new[] { "U+9FA5", "more 0", "more 1", "more 2" }, Texts(file.LookupEntry(0x9FA5).GetDataEntries()));
            foreach (int cp in new[] { 0x4E01, 0x4E06, 0x20001, 0x42, 0xF901 })
                Assert.Null(file.LookupEntry(cp).GetDataEntries());
            Assert.Contains("ExtensionB：區2", file.GetHeader().GetTags());
        }
    }

    [Theory]
    [InlineData(2, 0x00)] // magic
    [InlineData(0, 0x03)] // older version
    [InlineData(0, 0x05)] // newer version
    [InlineData(3, 0x07)] // encoding
    public void RejectsAFileThatIsNotOne(int offset, byte value)
    {
        WriteSample();
        using (FileStream stream = new FileStream(path, FileMode.Open))
        {
            stream.Position = offset;
            stream.WriteByte(value);
        }
        DataFormatException e = Assert.Throws<DataFormatException>(() => DictionaryFile.OpenRead(path));
        Assert.Equal(Path.GetFullPath(path), e.GetPath());
        // The refused file is closed again.
        new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
    }

    // A Save that fails while disposing (here for want of a header) reaches the caller.
    [Fact]
    public void DisposeReportsAFailedSave()
    {
        Assert.ThrowsAny<Exception>(() =>
        {
            using (DictionaryFile file = DictionaryFile.Create(path, null))
                file.AddKeyEntries(0x4E2D, Entries("x"));
        });
    }

    // Only blocks lie between the header and the trailer, whose length is at offset 4.
    [Fact]
    public void CountsTheBytesWrittenInBlocks()
    {
        DictionaryFile file = DictionaryFile.Create(path, NewHeader());
        file.WriteBlock(Entries("zhong1", "middle"));
        file.FlushBlock();
        file.WriteBlock(Entries("wen2"));
        file.Save();
        byte[] bytes = File.ReadAllBytes(path);
        Assert.Equal(bytes.Length - 16 - BitConverter.ToInt32(bytes, 4), file.GetBlockBytes());
    }

    // A word table read back from its stream lists each word once, though most buckets are empty.
    // As in a file, it starts past offset 0, which would mean no code table.
    [Fact]
    public void ListsTheWordsOfALoadedWordTable()
    {
        BinaryStream stream = new BinaryStream(new MemoryStream());
        stream.Seek(16L);
        HashedStringTable table = new HashedStringTable(stream);
        table.SetCompressionEnabled(true);
        foreach (string word in new[] { "中文", "文字", "字" })
            table.AddOrUpdateEntry(word, 40);
        table.Save();
        List<AttributeEntry> attributes = new List<AttributeEntry>();
        ((IAttributeWritable)table).WriteAttributes(attributes);
        HashedStringTable loaded = new HashedStringTable(stream);
        loaded.LoadAttributes(attributes);
        Assert.Equal(new[] { "中文", "字", "文字" }, loaded.GetEntries().Select(p => p.Key).OrderBy(k => k, StringComparer.Ordinal));
    }

    [Fact]
    public void WritesAndReadsRecords()
    {
        using (DictionaryFile file = DictionaryFile.Create(path, NewHeader()))
        {
            file.InitRecordIndex(BlockCatalog.GetRanges());
            file.SetRecord(0x4E2D, new BlockFilter { StrokeCount = 4, Code = GlyphCode.FromValue(12), Variants = new[] { GlyphCode.FromValue(7) } });
            file.SetRecord(0x6587, new BlockFilter { StrokeCount = 4 });
        }
        using (DictionaryFile file = DictionaryFile.OpenRead(path))
        {
            BlockFilter record = file.GetRecord(0x4E2D);
            Assert.Equal(4, record.StrokeCount);
            Assert.Equal(12, record.Code.ToValue());
            Assert.Equal(7, record.Variants.Single().ToValue());
            Assert.Null(file.GetRecord(0x6587).Variants);
            Assert.Null(file.GetRecord(0x4E2E));
        }
    }

    // With variants on, a word spelled with the traditional form comes after the exact word,
    // behind a marker entry (254) that names it.
    [Fact]
    public void CollectsWordWithVariantSpans()
    {
        using (DictionaryFile file = DictionaryFile.Create(path, NewHeader()))
        {
            file.AddStringKey("身体", Entries("body"));
            file.AddStringKey("身體", Entries("body (traditional)"));
        }
        using (DictionaryFile file = DictionaryFile.OpenRead(path))
        {
            SearchOptions options = new SearchOptions();
            options.SetUseVariants(true);
            List<EntryItem> items = new List<EntryItem>();
            file.CollectStringEntries(new NamedToken("身体", options), items);
            IList<DataEntry> entries = items.Single().GetDataEntries();
            Assert.Equal(new[] { "body", "身體", "body (traditional)" }, Texts(entries));
            Assert.Equal(254, entries[1].GetFieldIndex());
        }
    }

    // The exact word ranks first, then words that start with the query, shorter ones higher;
    // a word holding only one of the query's characters is no candidate.
    [Fact]
    public void RanksWordsFound()
    {
        using (DictionaryFile file = DictionaryFile.Create(path, NewHeader()))
        {
            foreach (string word in new[] { "中文課本", "文字", "中文", "中文字" })
                file.AddStringKey(word, Entries(word));
        }
        using (DictionaryFile file = DictionaryFile.OpenRead(path))
        {
            Dictionary<string, Score> scores = new Dictionary<string, Score>();
            file.AddStringIndex(new NamedToken("中文", new SearchOptions()), scores);
            Assert.Equal(new[] { "中文", "中文字", "中文課本" }, scores.OrderByDescending(p => p.Value.GetValue()).Select(p => p.Key).ToArray());
            Assert.Equal(100, scores["中文"].GetValue());
        }
    }
}
