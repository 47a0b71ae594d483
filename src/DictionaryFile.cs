/*
 * Reads and writes a single-file dictionary database laid out as a 16-byte header, then entry
 * blocks and typed blocks in write order, then a compressed index that Save appends and whose
 * length goes into the header. A writer calls Create, adds content through AddKeyEntries,
 * AddStringKey(s), links, records or typed blocks, and finishes with Save or Dispose. OpenRead
 * checks the header and rebuilds every section from the trailing index. Entries are grouped into
 * blocks by WriteBlock and addressed by one packed int holding a block number and a slot, which
 * the key index, the string index and the cache all store.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Linq;
public sealed class DictionaryFile : IDisposable
{
    public static readonly string BaseDirectory;
    public static readonly string DefaultFilePath;
    /// <summary>
    /// The user dictionaries' folder, and the folder of the bundled data files.
    /// </summary>
    public static readonly string DefaultFolder, DataFolder;
    /// <summary>
    /// True when this object opened the stream itself; only then does Dispose save and close it.
    /// </summary>
    private bool ownsStream;
    private bool writable;
    /// <summary>
    /// Set by Save and Dispose so that a later Dispose does not save a second time.
    /// </summary>
    private bool saved;
    private EncodingKind encodingKind;
    private int version = 4;
    /// <summary>
    /// Stream position of each block written by WriteTypedBlock, in write order; ReadTypedBlock
    /// indexes into this list.
    /// </summary>
    private IList<int> typedBlockOffsets = new List<int>();
    private SparseValueTable keyIndex;
    private BinaryRecordStore recordStore;
    private SearchIndex searchIndex;
    private LinkIndex linkIndex;
    private BinaryStream stream;
    /// <summary>
    /// Stream position where each flushed entry block starts; a packed key's upper bits minus one
    /// index into this list.
    /// </summary>
    private IList<int> blockOffsets = new List<int>();
    /// <summary>
    /// Number of blocks flushed so far, which is also the block number given to entries added to
    /// the still-open block.
    /// </summary>
    private int blockCount;
    private int blockBytes;
    /// <summary>
    /// A block is flushed once its byte size exceeds this limit, even if it still has free slots.
    /// </summary>
    private int blockSizeLimit = 0x8000;
    /// <summary>
    /// Number of low bits of a packed key that hold the slot; it also caps a block at 1 &lt;&lt;
    /// indexBits entries, 32 with the initial 5.
    /// </summary>
    private int indexBits = 5;
    /// <summary>
    /// Created only by CreateWithIntWidth, so it stays null after OpenRead.
    /// </summary>
    private BlockReader currentBlock;
    /// <summary>
    /// Packed key and entry of the most recent cached single-entry string key, used by AddStringKey
    /// to reuse a block when the next entry is equal.
    /// </summary>
    private int lastBlockKey;
    private DataEntry lastEntry;
    private bool disposed;
    private bool cacheEnabled;
    private string filePath;
    private PackageInfo header;
    /// <summary>
    /// When true, string keys that are a single code point go to the key index rather than the
    /// string index.
    /// </summary>
    private bool useCodepointIndex;
    private DictionaryFile(Stream stream, int intWidth)
    {
        this.stream = new BinaryStream(stream, intWidth);
    }
    public int GetIndexBits()
    {
        return this.indexBits;
    }
    public void SetIndexBits(int bits)
    {
        this.indexBits = bits;
    }
    public bool IsCacheEnabled()
    {
        return this.cacheEnabled;
    }
    public void SetCacheEnabled(bool enabled)
    {
        this.cacheEnabled = enabled;
    }
    public string GetFilePath()
    {
        return this.filePath;
    }
    private void SetFilePath(string path)
    {
        this.filePath = path;
    }
    public int GetVersion()
    {
        return this.version;
    }
    public EncodingKind GetEncodingKind()
    {
        return this.encodingKind;
    }
    public void SetEncodingKind(EncodingKind kind)
    {
        this.encodingKind = kind;
        // The encoding goes to both the stream and any open block, so strings written or read
        // afterwards use it; Load calls this before reading any string.
        System.Text.Encoding encoding = this.GetTextEncoding((int)kind);
        this.stream.SetEncoding(encoding);
        if (this.currentBlock != null)
        {
            this.currentBlock.SetEncoding(encoding);
        }
    }
    public PackageInfo GetHeader()
    {
        return this.header;
    }
    private void SetHeader(PackageInfo info)
    {
        this.header = info;
    }
    internal int GetTypedBlockCount()
    {
        return this.typedBlockOffsets.Count;
    }
    public int GetBlockBytes()
    {
        return this.blockBytes;
    }
    public int GetKeyIndexCount()
    {
        if (this.keyIndex == null)
        {
            return 0;
        }
        return this.keyIndex.GetCount();
    }
    public int GetStringIndexCount()
    {
        if (this.searchIndex == null)
        {
            return 0;
        }
        return this.searchIndex.CountEntries();
    }
    public int GetBlockSizeLimit()
    {
        return this.blockSizeLimit;
    }
    public void SetBlockSizeLimit(int limit)
    {
        this.blockSizeLimit = limit;
    }
    public bool GetUseCodepointIndex()
    {
        return this.useCodepointIndex;
    }
    public void SetUseCodepointIndex(bool value)
    {
        this.useCodepointIndex = value;
    }
    internal bool CanWrite()
    {
        return this.writable;
    }
    /// <summary>
    /// Always throws, tagged with the file path, so a call ends the calling method.
    /// </summary>
    private void Fail(string message)
    {
        throw new DataFormatException(message, this.GetFilePath());
    }
    public static DictionaryFile OpenRead(string path)
    {
        FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
        DictionaryFile file = new DictionaryFile(fileStream, 4);
        file.ownsStream = true;
        file.SetFilePath(Path.GetFullPath(path));
        // If Load throws, the half-built object is disposed, which closes the file stream because
        // ownsStream is set; being read-only it saves nothing, and the original exception is
        // rethrown.
        try
        {
            file.Load(fileStream);
        }
        catch
        {
            file.Dispose();
            throw;
        }
        return file;
    }
    public static DictionaryFile Create(string path, PackageInfo info)
    {
        return DictionaryFile.CreateWithIntWidth(path, info, 4);
    }
    public static DictionaryFile CreateWithIntWidth(string path, PackageInfo info, int intWidth)
    {
        FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write);
        DictionaryFile file = new DictionaryFile(fileStream, intWidth);
        file.ownsStream = true;
        file.writable = true;
        file.SetFilePath(Path.GetFullPath(path));
        // Reserves 16 zero bytes for the header that Save fills in later: magic and version in the
        // first three bytes, the encoding byte at offset 3 and the index length after it.
        fileStream.Write(new byte[16], 0, 16);
        file.stream.Seek(0L);
        // The low byte 4 is the version; Load masks it off and checks the upper two bytes against
        // the same value.
        file.stream.WriteInt(0x6C4904, 3);
        file.version = 4;
        file.currentBlock = new BlockReader();
        // Entry data starts right after the reserved header.
        file.stream.Seek(16L);
        // The default kind is 0, which GetTextEncoding maps to UTF-8.
        file.SetEncodingKind(default(EncodingKind));
        file.SetHeader(info);
        return file;
    }
    /// <summary>
    /// Both Init methods refuse read-only files and a second initialization; lazy callers such as
    /// AddKeyIndexEntry call in only while the index is still null.
    /// </summary>
    public void InitKeyIndex(ICollection<IndexRange> ranges)
    {
        if (!this.CanWrite())
        {
            throw new InvalidOperationException("資料庫在唯讀模式下，無法修改");
        }
        if (this.keyIndex != null)
        {
            throw new InvalidOperationException("CharacterInfoDictionary已存在");
        }
        this.keyIndex = new SparseValueTable(this.stream, ranges);
    }
    public void InitRecordIndex(ICollection<IndexRange> ranges)
    {
        if (!this.CanWrite())
        {
            throw new InvalidOperationException("資料庫在唯讀模式下，無法修改");
        }
        if (this.recordStore != null)
        {
            throw new InvalidOperationException("PhonologyDictionary已存在");
        }
        this.recordStore = new BinaryRecordStore(this.stream, ranges);
    }
    public Link GetLink(string name)
    {
        if (this.linkIndex != null)
        {
            return this.linkIndex.Find(name);
        }
        return null;
    }
    /// <summary>
    /// The link index is created on first use, but HasSection and Save treat it as absent until it
    /// holds at least one link.
    /// </summary>
    public void AddLink(Link link)
    {
        if (this.linkIndex == null)
        {
            this.linkIndex = new LinkIndex(this.stream);
        }
        this.linkIndex.Add(link);
    }
    /// <summary>
    /// GetRecord and SetRecord need the record store, created by InitRecordIndex or loaded from a
    /// Records section.
    /// </summary>
    public BlockFilter GetRecord(int index)
    {
        return this.recordStore.ReadRecord(index);
    }
    public void SetRecord(int index, BlockFilter record)
    {
        this.recordStore.WriteRecord(index, record);
    }
    /// <summary>
    /// Reverses PackKey: the upper bits minus one pick the block's stream offset, and the low bits
    /// plus one become the slot given to the reader. Example with indexBits 5: key 98 gives 98
    /// &gt;&gt; 5 = 3, so offset blockOffsets[2], and 98 &amp; 31 = 2, so slot 3.
    /// </summary>
    private PackedKey UnpackKey(int key)
    {
        int offset = this.blockOffsets[(key >> this.indexBits) - 1];
        int slot = key & ((1 << this.indexBits) - 1);
        return new PackedKey(offset, (byte)++slot);
    }
    /// <summary>
    /// Shifts the block number plus one above the slot bits, so for a non-negative block number the
    /// key is at least 1 &lt;&lt; indexBits and never zero. Example: block 2, tag 2, indexBits 5
    /// gives (3 &lt;&lt; 5) | 2 = 98.
    /// </summary>
    private int PackKey(PackedKey key)
    {
        return (((key.GetCode() + 1) << this.indexBits) | key.GetTag());
    }
    /// <summary>
    /// Appends the entries of every packed key in order, so keys repeated in the input repeat their
    /// entries.
    /// </summary>
    internal void CollectBlockEntries(IEnumerable<int> keys, ICollection<DataEntry> entries)
    {
        foreach (int current in keys)
        {
            CollectionHelper.AddRange(entries, this.ReadBlockEntries(current));
        }
    }
    internal IEnumerable<DataEntry> ReadBlockEntries(int key)
    {
        return BlockReader.ReadEntries(this.stream, this.UnpackKey(key));
    }
    /// <summary>
    /// The result pairs the current block number with the count from Add minus one; the block
    /// number stays right because blockCount only advances when this block is flushed. Flushing
    /// once the count reaches 1 &lt;&lt; indexBits keeps the tag within the slot bits, e.g. at most
    /// 31 with indexBits 5.
    /// </summary>
    internal PackedKey WriteBlock(IEnumerable<DataEntry> entries)
    {
        int count = this.currentBlock.Add(entries);
        PackedKey result = new PackedKey(this.blockCount, (byte)(count - 1));
        if (this.currentBlock.GetByteSize() > this.blockSizeLimit || this.currentBlock.GetCount() == (1 << this.indexBits))
        {
            this.FlushBlock();
        }
        return result;
    }
    /// <summary>
    /// The start position is recorded before writing, so blockOffsets[n] is where block n begins,
    /// and the bytes written are added to the running total. Save calls this for a non-empty open
    /// block.
    /// </summary>
    public void FlushBlock()
    {
        this.blockOffsets.Add(this.stream.GetPosition());
        this.currentBlock.WriteTo(this.stream);
        this.blockBytes += this.stream.GetPosition() - this.blockOffsets[this.blockOffsets.Count - 1];
        this.blockCount++;
    }
    /// <summary>
    /// The key index is tried first; the string index is searched, with the code point turned into
    /// a string, only when the key index yields no entries. An EntryItem is returned in both cases,
    /// holding the header and null rather than an empty list when nothing was found.
    /// </summary>
    public EntryItem LookupEntry(int codePoint)
    {
        List<DataEntry> list = new List<DataEntry>();
        if (this.keyIndex != null)
        {
            IntSequence sequence = this.keyIndex.FindValue(codePoint);
            if (IntSequence.HasPositiveValue(sequence))
            {
                foreach (int current in sequence.ToList())
                {
                    list.AddRange(this.ReadBlockEntries(current));
                }
            }
        }
        if (list.Count == 0 && this.searchIndex != null)
        {
            IntSequence sequence2 = this.searchIndex.GetEntry(char.ConvertFromUtf32(codePoint));
            if (IntSequence.HasPositiveValue(sequence2))
            {
                foreach (int current2 in sequence2.ToList())
                {
                    list.AddRange(this.ReadBlockEntries(current2));
                }
            }
        }
        return new EntryItem(this.GetHeader(), (list.Count > 0) ? list : null);
    }
    /// <summary>
    /// Creates the key index on first use over the ranges from BlockCatalog, which throws on a
    /// read-only file.
    /// </summary>
    private void AddKeyIndexEntry(int codePoint, int key)
    {
        if (this.keyIndex == null)
        {
            this.InitKeyIndex(BlockCatalog.GetRanges());
        }
        this.keyIndex.SetValue(codePoint, key);
    }
    /// <summary>
    /// Writes the entries into a new block slot and maps the code point to its packed key.
    /// </summary>
    public void AddKeyEntries(int codePoint, IEnumerable<DataEntry> entries)
    {
        this.AddKeyIndexEntry(codePoint, this.PackKey(this.WriteBlock(entries)));
    }
    /// <summary>
    /// Does nothing without a string index; otherwise the index adds its scores for the token to
    /// the given map.
    /// </summary>
    public void AddStringIndex(NamedToken token, Dictionary<string, Score> scores)
    {
        if (this.searchIndex == null)
        {
            return;
        }
        this.searchIndex.ScoreCandidates(token, scores);
    }
    /// <summary>
    /// Entries for the exact text come first; then, for tokens with spans, each span match adds a
    /// DataEntry with code 254 holding the span text, followed by that span's entries. An EntryItem
    /// is added only when at least one entry was gathered.
    /// </summary>
    public void CollectStringEntries(NamedToken token, ICollection<EntryItem> items)
    {
        if (this.searchIndex == null)
        {
            return;
        }
        IntSequence sequence = this.searchIndex.GetEntry(token.GetText());
        List<DataEntry> list = new List<DataEntry>();
        if (IntSequence.HasPositiveValue(sequence))
        {
            this.CollectBlockEntries(sequence.ToList(), list);
        }
        if (token.HasSpans())
        {
            IList<LinkSpan> list2 = this.searchIndex.FindMatches(token);
            if (CollectionHelper.HasItems<LinkSpan>(list2))
            {
                foreach (LinkSpan current in list2)
                {
                    list.Add(new DataEntry(254, current.GetText()));
                    this.CollectBlockEntries(current.GetBlockIds(), list);
                }
            }
        }
        if (list.Count == 0)
        {
            return;
        }
        items.Add(new EntryItem(this.GetHeader(), list));
    }
    /// <summary>
    /// All keys share one block: it is written once and every non-empty key points at the same
    /// packed key. Single code point keys go to the key index when the code point option is on. If
    /// no key is non-empty, an ArgumentNullException is thrown.
    /// </summary>
    public void AddStringKeys(string[] keys, ICollection<DataEntry> entries)
    {
        if (this.searchIndex == null)
        {
            this.searchIndex = new SearchIndex(this.stream, BlockCatalog.GetRanges());
        }
        int blockKey = this.PackKey(this.WriteBlock(entries));
        bool added = false;
        foreach (string key in keys)
        {
            if (!string.IsNullOrEmpty(key))
            {
                if (this.GetUseCodepointIndex() && CodePointParser.IsSingleCodePoint(key))
                {
                    this.AddKeyIndexEntry(char.ConvertToUtf32(key, 0), blockKey);
                }
                else
                {
                    this.searchIndex.SetEntry(key, blockKey);
                }
                added = true;
            }
        }
        if (!added)
        {
            throw new ArgumentNullException("a");
        }
    }
    public void AddStringKey(string key, ICollection<DataEntry> entries)
    {
        // Null or empty keys are rejected before anything is written.
        if (string.IsNullOrEmpty(key))
        {
            throw new ArgumentNullException("a");
        }
        if (this.searchIndex == null)
        {
            this.searchIndex = new SearchIndex(this.stream, BlockCatalog.GetRanges());
        }
        // A single code point key gets its own block in the key index and bypasses the cache
        // below.
        if (this.GetUseCodepointIndex() && CodePointParser.IsSingleCodePoint(key))
        {
            this.AddKeyEntries(char.ConvertToUtf32(key, 0), entries);
            return;
        }
        // With caching on, a single-entry key whose entry equals the previous cached one reuses
        // that block instead of writing a copy. Only the last entry is remembered, so equal
        // entries with a different one between them still get separate blocks.
        if (this.IsCacheEnabled() && entries.Count == 1)
        {
            DataEntry entry = CollectionHelper.GetFirst<DataEntry>(entries);
            if (entry.Equals(this.lastEntry))
            {
                this.searchIndex.SetEntry(key, this.lastBlockKey);
                return;
            }
            this.lastEntry = entry;
            this.lastBlockKey = this.PackKey(this.WriteBlock(entries));
            this.searchIndex.SetEntry(key, this.lastBlockKey);
            return;
        }
        else
        {
            this.searchIndex.SetEntry(key, this.PackKey(this.WriteBlock(entries)));
        }
    }
    /// <summary>
    /// Mirrors WriteTypedBlock: it seeks to the recorded offset, reads the name and storage count,
    /// then reads each storage as name, start and data bytes. The index must be below
    /// GetTypedBlockCount.
    /// </summary>
    public FilterOption<T> ReadTypedBlock<T>(int index) where T : struct
    {
        this.stream.Seek(this.typedBlockOffsets[index]);
        string name = this.stream.ReadString();
        IValueStorage<T>[] storages = new IValueStorage<T>[this.stream.ReadInt32()];
        for (int i = 0; i < storages.Length; i++)
        {
            storages[i] = this.ReadValueStorage<T>();
        }
        return new FilterOption<T>(name, storages);
    }
    /// <summary>
    /// Storages with a count of zero are skipped, and the count written first covers only the
    /// non-empty ones, so the reader reads exactly that many.
    /// </summary>
    public void WriteTypedBlock<T>(FilterOption<T> option) where T : struct
    {
        this.typedBlockOffsets.Add(this.stream.GetPosition());
        this.stream.WriteString(option.GetName());
        int count = 0;
        foreach (IValueStorage<T> storage in option.GetItems())
        {
            if (storage.GetCount() > 0)
            {
                count++;
            }
        }
        this.stream.WriteInt32(count);
        foreach (IValueStorage<T> storage2 in option.GetItems())
        {
            if (storage2.GetCount() != 0)
            {
                this.WriteValueStorage<T>(storage2);
            }
        }
    }
    private IValueStorage<T> ReadValueStorage<T>() where T : struct
    {
        string name = this.stream.ReadString();
        int start = this.stream.ReadInt32();
        return RangeTypes.Create<T>(name, start, this.stream.ReadBytes());
    }
    /// <summary>
    /// Data is written through WriteCompressed with Zlib; ReadValueStorage passes the bytes it
    /// reads back to RangeTypes.Create.
    /// </summary>
    private void WriteValueStorage<T>(IValueStorage<T> storage) where T : struct
    {
        this.stream.WriteString(storage.Name);
        this.stream.WriteInt32(storage.Start);
        this.stream.WriteCompressed(storage.GetData(true), Dict.CompressionAlgorithm.Zlib);
    }
    /// <summary>
    /// Links count as present only when at least one link exists; the other sections count by
    /// whether they were created or have offsets. Unknown flags return false.
    /// </summary>
    public bool HasSection(ItemFlag flag)
    {
        switch (flag)
        {
            case ItemFlag.CharacterIndex:
                return this.keyIndex != null;
            case ItemFlag.Blocks:
                return this.blockOffsets.Count > 0;
            case ItemFlag.StringTable:
                return this.typedBlockOffsets.Count > 0;
            case ItemFlag.Records:
                return this.recordStore != null;
            case ItemFlag.Links:
                return this.linkIndex != null && this.linkIndex.GetCount() > 0;
            case ItemFlag.StringIndex:
                return this.searchIndex != null;
            default:
                return false;
        }
    }
    private void Load(Stream source)
    {
        // Reads the three-byte magic and version written by CreateWithIntWidth: the upper two
        // bytes, taken with mask 16776960, must equal 7096576, and the low byte is the version,
        // which must be exactly 4.
        this.version = this.stream.ReadInt(3);
        if ((this.version & 16776960) != 7096576)
        {
            this.Fail("不是HanziSearcher資料庫");
        }
        this.version &= 255;
        if (this.version < 4)
        {
            this.Fail("資料庫文件版本號過晚，無法使用此程式讀入");
        }
        if (this.version > 4)
        {
            this.Fail("無法識別的資料庫版本號");
        }
        // The byte at offset 3 selects the text encoding and must be applied before any string is
        // read; values outside 0 to 2 fail.
        this.SetEncodingKind((EncodingKind)this.stream.ReadInt(1));
        // The next int is the length of the compressed index that Save appended, so the index is
        // reached by seeking that far back from the end.
        this.stream.Seek(-(long)this.stream.ReadInt32(), SeekOrigin.End);
        RecordWriter records = new RecordWriter();
        using (MemoryStream memoryStream = new MemoryStream(this.stream.ReadBytes(), false))
        {
            using (BinaryStream reader = new BinaryStream(memoryStream, this.stream.GetIntWidth()))
            {
                records.ReadFrom(reader);
            }
        }
        // Attribute 155 is the stream position that Save recorded after the last block.
        this.stream.Seek(AttributeReader.GetValue<int>(records, 155));
        foreach (AttributeEntry current in records)
        {
            ItemFlag flag = (ItemFlag)current.GetKey();
            IList<AttributeEntry> list = current.GetValue() as IList<AttributeEntry>;
            // Records whose value is not an attribute list are skipped; an unknown section key
            // fails the load.
            if (list == null)
            {
                continue;
            }
            switch (flag)
            {
                case ItemFlag.Header:
                    this.SetHeader(new PackageInfo(list));
                    break;
                case ItemFlag.StringTable:
                    this.typedBlockOffsets = AttributeReader.GetValue<IList<int>>(list, 2);
                    if (!CollectionHelper.HasItems<int>(this.typedBlockOffsets))
                    {
                        this.Fail("字面串表中沒有安排位址");
                    }
                    break;
                case ItemFlag.Records:
                    this.recordStore = new BinaryRecordStore(this.stream, list);
                    break;
                case ItemFlag.Blocks:
                    {
                        // Without attribute 156 the slot width defaults to 4 bits, not the field's
                        // initial 5, and it must match the width used when the keys were packed
                        // for them to unpack correctly.
                        this.indexBits = AttributeReader.GetValueOrDefault<int>(list, 156, 4);
                        byte[] offsets = AttributeReader.GetValue<byte[]>(list, 157);
                        if (!CollectionHelper.HasItems<byte>(offsets))
                        {
                            this.Fail("查詢字表中沒有對應關係陣列");
                        }
                        using (MemoryStream memoryStream2 = new MemoryStream(offsets))
                        {
                            using (BinaryStream reader2 = new BinaryStream(memoryStream2))
                            {
                                this.blockOffsets = reader2.ReadIntList();
                            }
                        }
                        break;
                    }
                case ItemFlag.Links:
                    this.linkIndex = new LinkIndex(this.stream, list);
                    break;
                case ItemFlag.StringIndex:
                    this.searchIndex = new SearchIndex(this.stream, list);
                    break;
                case ItemFlag.CharacterIndex:
                    this.keyIndex = new SparseValueTable(this.stream, list);
                    break;
                default:
                    this.Fail("不符合查詢編制識別碼：" + current.GetKey());
                    break;
            }
        }
        // A file with no Header section is rejected, since every lookup result carries the header.
        if (this.GetHeader() == null)
        {
            this.Fail("查詢字典索引中並無資料庫說明");
        }
    }
    public void Save()
    {
        // The open block is flushed first so its offset is in blockOffsets before they are
        // serialized.
        if (this.currentBlock.GetCount() > 0)
        {
            this.FlushBlock();
        }
        RecordWriter records = new RecordWriter();
        // Records the position after the last block under attribute 155, which Load seeks to.
        AttributeReader.AddValue(records, 155, this.stream.GetPosition());
        if (this.blockOffsets.Count > 0)
        {
            byte[] offsets;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (BinaryStream writer = new BinaryStream(memoryStream))
                {
                    writer.WriteIntList(this.blockOffsets);
                    offsets = memoryStream.ToArray();
                }
            }
            // Stored under 156 and 157, the keys Load reads for the slot width and the offsets.
            var value = new[]
            {
                new AttributeEntry(156, this.indexBits),
                new AttributeEntry(157, offsets)
            };
            AttributeReader.AddValue(records, (byte)ItemFlag.Blocks, value);
        }
        // Sections are written only when non-empty, so an empty index leaves no section and
        // HasSection reports it missing after a reload.
        if (this.searchIndex != null && this.searchIndex.CountEntries() > 0)
        {
            this.searchIndex.Rebuild();
            AttributeReader.AddValue(records, (byte)ItemFlag.StringIndex, this.searchIndex);
        }
        if (this.keyIndex != null && this.keyIndex.GetCount() > 0)
        {
            this.keyIndex.Save();
            // Each covered range with a non-zero value adds a tag to the header; this must happen
            // before the header is added below, or the tags would not be saved with it.
            foreach (var current in this.keyIndex.GetCoveredRanges())
            {
                if (current.Value != 0)
                {
                    this.GetHeader().AddTags(new[]
                    {
                        current.Key.Name + "：區" + current.Value
                    });
                }
            }
            AttributeReader.AddValue(records, (byte)ItemFlag.CharacterIndex, this.keyIndex);
        }
        if (this.recordStore != null && this.recordStore.GetCount() > 0)
        {
            this.recordStore.Save();
            AttributeReader.AddValue(records, (byte)ItemFlag.Records, this.recordStore);
        }
        if (this.linkIndex != null && this.linkIndex.GetCount() > 0)
        {
            this.linkIndex.Finish();
            AttributeReader.AddValue(records, (byte)ItemFlag.Links, this.linkIndex);
        }
        if (this.typedBlockOffsets.Count > 0)
        {
            AttributeReader.AddValue(records, (byte)ItemFlag.StringTable, new[]
            {
                new AttributeEntry(2, this.typedBlockOffsets)
            });
        }
        AttributeReader.AddValue(records, (byte)ItemFlag.Header, this.GetHeader());
        // The difference between the stream length before and after the compressed index is its
        // size, which goes into the header after the encoding byte at offset 3.
        long length = this.stream.GetLength();
        using (MemoryStream memoryStream2 = new MemoryStream())
        {
            using (BinaryStream writer2 = new BinaryStream(memoryStream2, this.stream.GetIntWidth()))
            {
                records.WriteTo(writer2);
                this.stream.WriteCompressed(memoryStream2.ToArray(), Dict.CompressionAlgorithm.Zlib);
            }
        }
        length = this.stream.GetLength() - length;
        this.stream.Seek(3L);
        this.stream.WriteInt((int)this.GetEncodingKind(), 1);
        this.stream.WriteInt32((int)length);
        // Marking the file saved and closing the stream ends writing, so Dispose does not save
        // again.
        this.saved = true;
        this.stream.Dispose();
    }
    /// <summary>
    /// Each field is mapped to its position in the header's groups; fields not found are dropped,
    /// duplicates are kept once, and positions are sorted ascending. Example: fields at positions
    /// 3, 1, 3 give groups [1, 3]. Nothing is written without a key index.
    /// </summary>
    public void WriteKeyIndexSubset(StreamWriter writer, IList<FieldDefinition> fields)
    {
        List<int> list = new List<int>(fields.Count);
        foreach (FieldDefinition current in fields)
        {
            int group = this.GetHeader().GetGroups().IndexOf(current);
            if (group != -1 && !list.Contains(group))
            {
                list.Add(group);
            }
        }
        list.Sort();
        int[] groups = list.ToArray();
        if (this.keyIndex != null)
        {
            this.keyIndex.WriteSubset(writer, groups);
        }
    }
    /// <summary>
    /// Kind 0 maps to UTF-8, 1 to UTF-16 little-endian through Encoding.Unicode, and 2 to Windows
    /// code page 950; any other kind fails with a format error.
    /// </summary>
    private System.Text.Encoding GetTextEncoding(int kind)
    {
        if (kind < 0 || kind > 2)
        {
            this.Fail("無法支援的字元編碼");
        }
        switch (kind)
        {
            case 0:
                return System.Text.Encoding.UTF8;
            case 1:
                return System.Text.Encoding.Unicode;
            case 2:
                return System.Text.Encoding.GetEncoding(950);
            default:
                return System.Text.Encoding.UTF8;
        }
    }
    /// <summary>
    /// The finalizer passes false, which only marks the object disposed; it neither saves nor
    /// closes the stream.
    /// </summary>
    ~DictionaryFile()
    {
        this.Dispose(false);
    }
    /// <summary>
    /// Unsaved writable files are saved when disposed. Any error from Save reaches the caller, and
    /// the stream is still closed.
    /// </summary>
    protected void Dispose(bool disposing)
    {
        if (!this.disposed && disposing && this.ownsStream)
        {
            try
            {
                if (this.writable && !this.saved)
                {
                    this.Save();
                }
            }
            finally
            {
                this.stream.Dispose();
            }
        }
        this.disposed = true;
    }
    /// <summary>
    /// Marks the object saved and disposed afterwards, so repeated calls do nothing.
    /// </summary>
    public void Dispose()
    {
        this.Dispose(true);
        this.saved = true;
        GC.SuppressFinalize(this);
    }
    /// <summary>
    /// Every path is built from the application's base directory rather than the current working
    /// directory.
    /// </summary>
    static DictionaryFile()
    {
        DictionaryFile.BaseDirectory = LinkBuilder.NormalizeDirectory(AppDomain.CurrentDomain.BaseDirectory);
        DictionaryFile.DefaultFilePath = DictionaryFile.BaseDirectory + "字典.hzx";
        DictionaryFile.DefaultFolder = LinkBuilder.NormalizeDirectory(DictionaryFile.BaseDirectory + "Dictionaries");
        DictionaryFile.DataFolder = LinkBuilder.NormalizeDirectory(DictionaryFile.BaseDirectory + "Data");
    }
}
