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
            Assert.Equal(new byte[] { 1, 2, 3 }, file.GetLink("Data/a.bin").hzj());
            Assert.Null(file.GetLink("Data/b.bin"));
            Assert.Equal(1, file.GetTypedBlockCount());
            FilterOption<bool> common = file.ReadTypedBlock<bool>(0);
            Assert.Equal("common", common.GetName());
            Assert.True(common.Matches(0x4E2D) && common.Matches(0x3400));
            Assert.False(common.Matches(0x4E2E));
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
}
