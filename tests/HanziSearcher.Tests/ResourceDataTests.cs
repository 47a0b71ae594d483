/*
 * Checks ResourceData lookups against the generated databases: character records, flags, variant
 * relations, radical tables, syllable groups, syllable parsing, component maps and counts, and
 * cluster files. Syllable packs the parts the way the raw values being compared are laid out. Cp
 * reads the first code point of a string. Apart from the cluster test, which writes its own
 * temporary file, every test only reads data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// Each job through ResourceData on the databases that data/builder writes from data/characters.txt.
public class ResourceDataTests
{
    /// <summary>
    /// ConvertToUtf32 reads a surrogate pair as one code point.
    /// </summary>
    static int Cp(string c) { return char.ConvertToUtf32(c, 0); }

    /// <summary>
    /// Shifts bind tighter than "|", so the tone takes bits 0 to 3, the body bits 4 to 9 and the
    /// tail bits from 10; for example, Syllable(20, 30, 3) is 3 | 320 | 30720 = 31043.
    /// </summary>
    static int Syllable(int body, int tail, int tone) { return tone | body << 4 | tail << 10; }

    [Fact]
    public void RecordOfACharacter()
    {
        BlockFilter record = ResourceData.GetEntry(Cp("中"));
        Assert.Equal(4, record.StrokeCount);
        Assert.Equal("2.3", record.Code.ToString());
        Assert.Equal(new[] { Syllable(20, 30, 0), Syllable(20, 30, 3) }, record.Readings.Select(s => s.GetRawValue()));
        Assert.Equal(new GlyphSetTwo().GetSyllable(Syllable(15, 48, 0)), record.AltReadings[0]);
        Assert.Null(record.Variants);
        // Shifting binds first, so the expected value is 75 << 8 = 19200, with 5 added in the low
        // byte, giving 19205.
        Assert.Equal(new[] { 75 << 8 | 5 }, ResourceData.GetEntry(Cp("相")).Variants.Select(v => v.ToValue()));
        // A character absent from the data gives null rather than an empty record.
        Assert.Null(ResourceData.GetEntry(Cp("丁")));
    }

    [Fact]
    public void FlagOfACharacter()
    {
        Assert.Equal(3, ResourceData.GetFlag(Cp("沐")));
        Assert.Equal(1, ResourceData.GetFlag(Cp("中")));
        Assert.Equal(0, ResourceData.GetFlag(Cp("亻")));
        // A Latin letter gets flag 0, the same as a character without any flag set.
        Assert.Equal(0, ResourceData.GetFlag('A'));
    }

    [Fact]
    public void VariantsOfACharacter()
    {
        GlyphMetrics metrics = ResourceData.GetLookup();
        Assert.Equal(new[] { Cp("體") }, metrics.GetTraditional(Cp("体")));
        Assert.Equal(new[] { Cp("体") }, metrics.GetSimplified(Cp("體")));
        Assert.Equal(new[] { Cp("喫") }, metrics.GetSemanticVariants(Cp("吃")));
        Assert.True(ResourceData.HasRelation(Cp("汉"), CharacterVariant.Traditional));
        Assert.False(ResourceData.HasRelation(Cp("漢"), CharacterVariant.Traditional));
        Assert.True(ResourceData.HasRelation(Cp("漢"), CharacterVariant.Simplified));
        // A relation mask of 0 matches nothing.
        Assert.False(ResourceData.HasRelation(Cp("汉"), 0));
        Assert.Equal(new[] { Cp("隻") }, ResourceData.GetCandidates(Cp("只"), CharacterVariant.All));
        // 只 has candidates only under the full mask, none under the semantic one.
        Assert.Null(ResourceData.GetCandidates(Cp("只"), CharacterVariant.Semantic));
        Assert.True(ResourceData.AreEquivalent(Cp("喫"), Cp("吃")));
        Assert.False(ResourceData.AreEquivalent(Cp("吃"), Cp("只")));
    }

    [Fact]
    public void CharactersOfARadicalWithAResidualStrokeCount()
    {
        BlockTable[] tables = ResourceData.LoadRules();
        // The tables are indexed by radical number, so tables[75] is the table for 木.
        Assert.Equal(CharacterInfo.GetTableCount(), tables.Length);
        CharacterInfo tree = CharacterInfo.GetAll().Single(r => r.GetCharacters() == "木");
        Assert.Equal(75, tree.GetNumber());
        Assert.Equal(4, tree.GetSortKey());
        // The argument is the count of strokes beyond the radical: 3 gives 李 and 杏, and 2 gives
        // null.
        Assert.Equal(new[] { Cp("李"), Cp("杏") }, tables[tree.GetNumber()].GetCharacters(3));
        Assert.Null(tables[75].GetCharacters(2));
        Assert.Equal(6, tables[75].GetCharacterCount());
        Assert.Equal("龠", CharacterInfo.FromNumber(214).GetCharacters());
        Assert.Equal(17, CharacterInfo.FromNumber(214).GetSortKey());
    }

    [Fact]
    public void CharactersOfASyllable()
    {
        CharacterSource first = new GlyphSetOne();
        // Groups are keyed by the packed syllable, here 3 | 32 | 4096 = 4131, and hold their code
        // points in ascending order.
        Assert.Equal(new[] { Cp("木"), Cp("沐"), Cp("目") }.OrderBy(c => c), ResourceData.LoadSortedGroups(first.GetDataName())[Syllable(2, 4, 3)]);

        CharacterSource second = new GlyphSetTwo();
        Assert.Equal(new[] { Cp("森"), Cp("心") }.OrderBy(c => c), ResourceData.LoadSortedGroups(second.GetDataName())[Syllable(17, 11, 0)]);
    }

    [Fact]
    public void SecondSetParsesInitialFinalAndTone()
    {
        CharacterSource second = new GlyphSetTwo();
        // The tone digit "1" packs as tone 0. The mask keeps the 16 low bits that Syllable fills.
        string text = second.GetBodies()[15] + second.GetTails()[48] + "1";
        Assert.Equal(Syllable(15, 48, 0), second.ParseSyllable(text).GetRawValue() & 0xFFFF);
        Assert.Equal(text, second.ParseSyllable(text).ToString());
        // A body text followed only by a tone digit parses with the last body index and that same
        // text as its tail.
        SyllableBase syllabic = second.ParseSyllable(second.GetBodies()[2] + "4");
        Assert.Equal(second.GetBodies().Length - 1, syllabic.GetBodyIndex());
        Assert.Equal(second.GetBodies()[2], syllabic.GetTail());
        Assert.Equal(3, syllabic.GetHeadIndex());
        // With no tone digit, the parse is incomplete.
        Assert.False(second.ParseSyllable(second.GetBodies()[15]).IsComplete());
    }

    [Fact]
    public void CharactersHoldingAComponentThatManyTimes()
    {
        Dictionary<int, int[]> holders = ResourceData.LoadGroupMap("Data/shape_replacements.csv");
        // Keys pack a count together with a code point: count 2 gives only 森, count 1 gives 林 and
        // 森, and count 3 has no key at all.
        Assert.Equal(new[] { Cp("森") }, holders[new TaggedCodePoint(2, Cp("木")).ToPacked()]);
        Assert.Equal(new[] { Cp("林"), Cp("森") }, holders[new TaggedCodePoint(1, Cp("木")).ToPacked()]);
        Assert.Contains(Cp("沐"), holders[new TaggedCodePoint(0, Cp("木")).ToPacked()]);
        Assert.False(holders.ContainsKey(new TaggedCodePoint(3, Cp("木")).ToPacked()));
        Assert.Equal(new[] { Cp("木"), Cp("目") }, ResourceData.LoadGroupMap("Data/dataset_components.csv")[Cp("相")]);
    }

    [Fact]
    public void ComponentCounts()
    {
        // ToDictionary throws if a key repeats, so this also checks that each component appears
        // once.
        Dictionary<int, int> counts = ResourceData.LoadPairs().ToDictionary(p => p.Key, p => p.Value);
        Assert.Equal(10, counts[Cp("口")]);
        Assert.Equal(10, counts[Cp("木")]);
        Assert.Equal(1, counts[Cp("人")]);
    }

    [Fact]
    public void ClusterFileOfRelatedCharacters()
    {
        // A missing file gives null rather than throwing.
        Assert.Null(ResourceData.LoadClusterFile(ResourceData.GetPrimaryPath() + ".missing"));
        string path = Path.GetTempFileName();
        try
        {
            // The comment line is skipped, and the single 木 line adds nothing. 26126 is read as a
            // decimal code point, 明 (U+660E). 森 appears on two lines, which joins both lines into
            // one cluster.
            File.WriteAllText(path, "# 木 本\n林 森\n木\n森 26126 晶\n");
            Dictionary<int, int> clusters = ResourceData.LoadClusterFile(path);
            Assert.Equal(new[] { Cp("林"), Cp("森"), Cp("明"), Cp("晶") }.OrderBy(c => c), clusters.Keys.OrderBy(c => c));
            Assert.Single(clusters.Values.Distinct());
        }
        finally
        {
            File.Delete(path);
        }
    }
}
