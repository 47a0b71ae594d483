/*
 * Stores variable-length glyph records in a BinaryStream and finds them through a SparseValueTable
 * that maps each code to the byte position where its record starts. WriteRecord appends a record
 * wherever the stream stands and registers that position. ReadRecord looks the position up, seeks
 * there and decodes the same layout in the same field order. The index is kept apart from the
 * records, so Save or WriteAttributes must run after the writes for the records to be found later.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class BinaryRecordStore : IAttributeWritable
{
    private BinaryStream stream;
    private SparseValueTable index;

    public BinaryRecordStore(BinaryStream stream)
    {
        this.stream = stream;
        index = new SparseValueTable(stream);
    }

    public BinaryRecordStore(BinaryStream stream, ICollection<IndexRange> ranges)
    {
        this.stream = stream;
        index = new SparseValueTable(stream, ranges);
    }

    internal BinaryRecordStore(BinaryStream stream, IList<AttributeEntry> attributes)
    {
        this.stream = stream;
        // Builds the index from the attribute entry keyed 112, the same key WriteAttributes stores
        // the index under, so a list filled there can rebuild this store.
        index = new SparseValueTable(stream, AttributeReader.GetValue<IList<AttributeEntry>>(attributes, 112));
    }

    public int GetCount()
    {
        return index.GetCount();
    }

    public BlockFilter ReadRecord(int code)
    {
        IntSequence position = index.FindValue(code);
        // A missing code, or one whose position is not positive, reads as null rather than
        // throwing.
        if (!IntSequence.HasPositiveValue(position))
        {
            return null;
        }
        BlockFilter record = new BlockFilter();
        stream.Seek((long)position.GetValue(), SeekOrigin.Begin);
        record.StrokeCount = (byte)stream.ReadInt(1);
        record.Code = GlyphCode.FromValue(stream.ReadInt(2));
        // The variant count is one byte; when it is zero, Variants is not assigned, rather than
        // becoming an empty array.
        int count = stream.ReadInt(1);
        if (count > 0)
        {
            record.Variants = new GlyphCode[count];
            for (int i = 0; i < count; i++)
            {
                record.Variants[i] = GlyphCode.FromValue(stream.ReadInt(2));
            }
        }
        record.Readings = ReadSyllables<PinyinSyllable>();
        record.AltReadings = ReadSyllables<SymbolCatalog>();
        return record;
    }

    /// <summary>
    /// Layout, with each count in one byte and each code in two: stroke count, code (65535 when
    /// Code is null), variant count and variants, then both syllable lists. For example, 2
    /// variants, 1 reading and no alternate readings take 1+2+1+4+1+2+1 = 12 bytes. Nothing seeks
    /// here, so the record lands at the stream's current position, which ReadRecord's Seek may have
    /// moved.
    /// </summary>
    public void WriteRecord(int code, BlockFilter record)
    {
        index.SetValue(code, stream.GetPosition());
        stream.WriteInt((int)record.StrokeCount, 1);
        stream.WriteInt(record.Code != null ? record.Code.ToValue() : 65535, 2);
        if (record.Variants == null)
        {
            stream.WriteInt(0, 1);
        }
        else
        {
            stream.WriteInt(record.Variants.Length, 1);
            foreach (GlyphCode variant in record.Variants)
            {
                stream.WriteInt(variant.ToValue(), 2);
            }
        }
        WriteSyllables(record.Readings);
        WriteSyllables(record.AltReadings);
    }

    private SyllableBase[] ReadSyllables<T>() where T : SyllableBase, new()
    {
        // Zero yields null, matching WriteSyllables, which writes zero for null; an empty non-null
        // collection therefore reads back as null.
        int count = stream.ReadInt(1);
        if (count == 0)
        {
            return null;
        }
        SyllableBase[] syllables = new SyllableBase[count];
        for (int i = 0; i < count; i++)
        {
            syllables[i] = SyllableBase.CreateFromValue<T>(stream.ReadInt(2));
        }
        return syllables;
    }

    private void WriteSyllables(ICollection<SyllableBase> syllables)
    {
        if (syllables == null)
        {
            stream.WriteInt(0, 1);
            return;
        }
        stream.WriteInt(syllables.Count, 1);
        foreach (SyllableBase syllable in syllables)
        {
            stream.WriteInt(syllable.GetRawValue(), 2);
        }
    }

    /// <summary>
    /// Saves the index; the records were written as they came.
    /// </summary>
    public void Save()
    {
        index.Save();
    }

    void IAttributeWritable.WriteAttributes(IList<AttributeEntry> attributes)
    {
        AttributeReader.AddValue(attributes, 112, index);
    }
}
