using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Package header that is read from and written to an attribute list. The numeric field ids used in
/// the reading constructor must match the ones used in WriteAttributes, or values are lost on a round trip.
/// </summary>
public sealed partial class PackageInfo : IAttributeWritable {
    private IList<MetaEntry> entries_;
    private IList<FieldDefinition> groups_;
    private IList<string> tags_;
    private string name_;
    private string label_;
    private string category_;
    private string source_;
    private string notes_;
    private byte[] payload_;
    private string signature_;
    private IList<string> keywords_;
    private string created_;
    private string build_;

    /// <summary>
    /// A new package is stamped with the current date as a long date string and with this
    /// assembly's version.
    /// </summary>
    internal PackageInfo() {
        SetCreated(System.DateTime.Now.ToLongDateString());
        SetBuild(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
        SetKeywords(new List<string>());
    }

    /// <summary>
    /// Reading constructor: it does not chain to the parameterless one, so created and build come
    /// only from the fields. Missing entry and group lists stay null until their getters create
    /// them.
    /// </summary>
    internal PackageInfo(IList<AttributeEntry> fields) {
        SetName(AttributeReader.GetValue<string>(fields, (byte)1));
        SetLabel(AttributeReader.GetValue<string>(fields, (byte)2));
        SetCategory(AttributeReader.GetValue<string>(fields, (byte)3));
        SetSource(AttributeReader.GetValue<string>(fields, (byte)4));
        SetNotes(AttributeReader.GetValue<string>(fields, (byte)5));
        SetSignature(AttributeReader.GetValue<string>(fields, (byte)16));
        SetCreated(AttributeReader.GetValue<string>(fields, (byte)17));
        // Keywords and tags are stored as one repeated field per item, so here they are read back
        // as lists.
        SetKeywords(AttributeReader.ChainValues<string>(fields, 18));
        SetPayload(AttributeReader.GetValue<byte[]>(fields, (byte)33));
        // The fallback passed here is build_, which has not been set yet at this point.
        SetBuild(AttributeReader.GetValueOrDefault<string>(fields, 48, GetBuild()));

        tags_ = new List<string>(AttributeReader.ChainValues<string>(fields, 32));

        IList<IList<AttributeEntry>> nested = AttributeReader.ChainValues<IList<AttributeEntry>>(fields, 64);
        if (CollectionHelper.HasItems<IList<AttributeEntry>>(nested)) {
            entries_ = new List<MetaEntry>(nested.Count);
            foreach (var entry in nested)
                entries_.Add(new MetaEntry(entry));
        }

        nested = AttributeReader.ChainValues<IList<AttributeEntry>>(fields, 65);
        if (CollectionHelper.HasItems<IList<AttributeEntry>>(nested)) {
            groups_ = new List<FieldDefinition>(nested.Count);
            foreach (var group in nested)
                groups_.Add(new FieldDefinition(group));
        }
    }

    /// <summary>
    /// The name is required; a null or empty name throws DataFormatException.
    /// </summary>
    public PackageInfo(string name, string label, string category, string source) : this() {
        if (string.IsNullOrEmpty(name))
            throw new DataFormatException(StringResolver.ResolveString(1755062333));

        SetName(name);
        SetLabel(label);
        SetCategory(category);
        SetSource(source);
    }

    public string GetName2() {
        return name_;
    }

    private void SetName(string value) {
        name_ = value;
    }

    public string GetLabel() {
        return label_;
    }

    private void SetLabel(string value) {
        label_ = value;
    }

    public string GetCategory() {
        return category_;
    }

    private void SetCategory(string value) {
        category_ = value;
    }

    public string GetSource() {
        return source_;
    }

    private void SetSource(string value) {
        source_ = value;
    }

    public string GetNotes() {
        return notes_;
    }

    public void SetNotes(string value) {
        notes_ = value;
    }

    public byte[] GetPayload() {
        return payload_;
    }

    public void SetPayload(byte[] value) {
        payload_ = value;
    }

    public string GetSignature() {
        return signature_;
    }

    public void SetSignature(string value) {
        signature_ = value;
    }

    public IList<string> GetKeywords() {
        return keywords_;
    }

    private void SetKeywords(IList<string> value) {
        keywords_ = value;
    }

    public string GetCreated() {
        return created_;
    }

    private void SetCreated(string value) {
        created_ = value;
    }

    public string GetBuild() {
        return build_;
    }

    private void SetBuild(string value) {
        build_ = value;
    }

    /// <summary>
    /// Created lazily, so callers always get a list they can add to, even after reading a package
    /// without entries.
    /// </summary>
    public IList<MetaEntry> GetEntries() {
        if (entries_ == null)
            entries_ = new List<MetaEntry>();
        return entries_;
    }

    public IList<FieldDefinition> GetGroups() {
        if (groups_ == null)
            groups_ = new List<FieldDefinition>();
        return groups_;
    }

    /// <summary>
    /// Adds to the existing tags instead of replacing them.
    /// </summary>
    public void AddTags(string[] files) {
        if (tags_ == null)
            tags_ = new List<string>(files.Length);
        CollectionHelper.AddRange<string>(tags_, files);
    }

    /// <summary>
    /// Returns an empty sequence, never null, when no tags were set.
    /// </summary>
    public IEnumerable<string> GetTags() {
        return tags_ ?? (IList<string>)new string[0];
    }

    /// <summary>
    /// Writes into a separate writer first and copies it into fields at the end, so the field order
    /// is fixed by the sequence of calls below.
    /// </summary>
    void IAttributeWritable.WriteAttributes(IList<AttributeEntry> fields) {
        var writer = new RecordWriter();
        AttributeReader.AddValue(writer, (byte)1, GetName2());
        AttributeReader.AddValue(writer, (byte)2, GetLabel());
        AttributeReader.AddValue(writer, (byte)3, GetCategory());
        AttributeReader.AddValue(writer, (byte)4, GetSource());
        AttributeReader.AddValue(writer, (byte)5, GetNotes());
        AttributeReader.AddValue(writer, (byte)16, GetSignature());
        AttributeReader.AddValue(writer, (byte)17, GetCreated());
        AttributeReader.AddValue(writer, (byte)48, GetBuild());

        // Each keyword is written as its own field 18 entry; an empty or null list writes nothing.
        if (CollectionHelper.HasItems<string>(GetKeywords())) {
            foreach (var text in GetKeywords())
                AttributeReader.AddValue((ICollection<AttributeEntry>)writer, (byte)18, text);
        }

        AttributeReader.AddValue(writer, (byte)33, GetPayload());

        if (CollectionHelper.HasItems<string>(tags_)) {
            foreach (var text in tags_)
                AttributeReader.AddValue((ICollection<AttributeEntry>)writer, (byte)32, text);
        }

        AttributeReader.AddValues<MetaEntry>(writer, 64, entries_);
        AttributeReader.AddValues<FieldDefinition>(writer, 65, groups_);

        CollectionHelper.AddRange<AttributeEntry>(fields, writer);
    }
}

[System.Serializable()]
sealed class ReportException : Exception {

    private string details;

    public ReportException() {}

    public ReportException(string message) : base(message) {}

    public ReportException(string message, ErrorInfo error) : base(message) {
        if (error != null)
            details = error.gjx();
    }

    public ReportException(string message, Exception inner) : base(message, inner) {}

    /// <summary>
    /// Serialization constructor: details are read back under the same resolved key that
    /// GetObjectData writes.
    /// </summary>
    private ReportException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        if (info != null)
            details = info.GetString(StringResolver.ResolveString(1755062615));
    }

    public string GetDetails() {
        return details;
    }

    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
        if (info == null)
            throw new ArgumentNullException(StringResolver.ResolveString(1755062587));

        // Details are added before the base data, and the key must stay identical to the one read
        // in the serialization constructor.
        info.AddValue(StringResolver.ResolveString(1755062615), details);
        base.GetObjectData(info, context);
    }
}

public sealed class MatchResult : ResultBase {
    private ListColumn node_;
    private Payload payload_;
    /// <summary>
    /// -1 means no index has been assigned.
    /// </summary>
    private int index_ = -1;

    public MatchResult() {}

    public int GetIndex() {
        return index_;
    }

    internal void SetIndex(int value) {
        index_ = value;
    }

    public ListColumn GetNode() {
        return node_;
    }

    internal void SetNode(ListColumn value) {
        node_ = value;
    }

    public Payload GetPayload() {
        return payload_;
    }

    internal void SetPayload(Payload value) {
        payload_ = value;
    }

    public object GetValue() {
        if (GetPayload() != null)
            return GetPayload().ifz();
        return null;
    }
}

sealed class CodePointMapping : EntryList {
    private int codePoint_;
    private IList<EntryItem> items_;

    public CodePointMapping(int codePoint, TokenResolver resolver) {
        SetCodePoint(codePoint);
        SetItems(resolver.bmo(codePoint));
    }

    public int GetCodePoint() {
        return codePoint_;
    }

    private void SetCodePoint(int value) {
        codePoint_ = value;
    }

    /// <summary>
    /// char.ConvertFromUtf32 throws for code points outside the Unicode range or in the surrogate
    /// range.
    /// </summary>
    public string GetCharacter() {
        return char.ConvertFromUtf32(GetCodePoint());
    }

    public override string GetKey() {
        return GetCharacter();
    }

    public override IList<EntryItem> GetItems() {
        return items_;
    }

    private void SetItems(IList<EntryItem> value) {
        items_ = value;
    }
}

public sealed class TextSetting : SettingBase {
    private string text_;

    public TextSetting() {}

    public string GetText() {
        return text_;
    }

    public void SetText(string value) {
        text_ = value;
    }
}

sealed class NamedMapping : EntryList {
    private string key_;
    private IList<EntryItem> items_;

    public NamedMapping(NamedToken token, TokenResolver resolver) {
        SetKey(token.GetText());
        SetItems(resolver.bmo(token));
    }

    public override string GetKey() {
        return key_;
    }

    private void SetKey(string value) {
        key_ = value;
    }

    public override IList<EntryItem> GetItems() {
        return items_;
    }

    private void SetItems(IList<EntryItem> value) {
        items_ = value;
    }
}

public sealed class StateChangedEventArgs : EventArgs {
    private bool active_;
    private EventKind previousKind_;
    private EventSubKind previousSubKind_;
    private int previousIndex_;
    private int previousCount_;
    private GroupDescriptor previousValue_;
    private EventKind currentKind_;
    private EventSubKind currentSubKind_;
    private int currentIndex_;
    private int currentCount_;
    private GroupDescriptor currentValue_;

    public StateChangedEventArgs() {}

    public bool IsActive() {
        return active_;
    }

    public void SetActive(bool value) {
        active_ = value;
    }

    public EventKind GetPreviousKind() {
        return previousKind_;
    }

    internal void SetPreviousKind(EventKind value) {
        previousKind_ = value;
    }

    public EventSubKind GetPreviousSubKind() {
        return previousSubKind_;
    }

    internal void SetPreviousSubKind(EventSubKind value) {
        previousSubKind_ = value;
    }

    public int GetPreviousIndex() {
        return previousIndex_;
    }

    internal void SetPreviousIndex(int value) {
        previousIndex_ = value;
    }

    public int GetPreviousCount() {
        return previousCount_;
    }

    internal void SetPreviousCount(int value) {
        previousCount_ = value;
    }

    public GroupDescriptor GetPreviousValue() {
        return previousValue_;
    }

    internal void SetPreviousValue(GroupDescriptor value) {
        previousValue_ = value;
    }

    public EventKind GetCurrentKind() {
        return currentKind_;
    }

    internal void SetCurrentKind(EventKind value) {
        currentKind_ = value;
    }

    public EventSubKind GetCurrentSubKind() {
        return currentSubKind_;
    }

    internal void SetCurrentSubKind(EventSubKind value) {
        currentSubKind_ = value;
    }

    public int GetCurrentIndex() {
        return currentIndex_;
    }

    internal void SetCurrentIndex(int value) {
        currentIndex_ = value;
    }

    public int GetCurrentCount() {
        return currentCount_;
    }

    internal void SetCurrentCount(int value) {
        currentCount_ = value;
    }

    public GroupDescriptor GetCurrentValue() {
        return currentValue_;
    }

    internal void SetCurrentValue(GroupDescriptor value) {
        currentValue_ = value;
    }

    /// <summary>
    /// Only the previous state is formatted; the current values are not part of the text.
    /// </summary>
    public override string ToString() {
        return string.Format(StringResolver.ResolveString(1755103204), previousKind_, previousSubKind_, previousIndex_, previousCount_, previousValue_);
    }
}

public sealed class ResultEventArgs : EventArgs {
    private ListViewSortState source_;
    private IList<GroupDescriptor> items_;
    private bool completed_;

    public ResultEventArgs(ListViewSortState source) {
        source_ = source;
    }

    public ListViewSortState GetSource() {
        return source_;
    }

    public IList<GroupDescriptor> GetItems() {
        return items_;
    }

    public void SetItems(IList<GroupDescriptor> value) {
        items_ = value;
    }

    public bool IsCompleted() {
        return completed_;
    }

    public void SetCompleted(bool value) {
        completed_ = value;
    }
}

/// <summary>
/// Syllable packed into one BitVector32: bits 0-3 hold the head index (0-15), bits 4-9 the body
/// index and bits 10-15 the tail index (each 0-63). Equality, ordering and hashing all work on that
/// packed int, so two syllables compare equal exactly when all three indices match.
/// </summary>
public abstract class SyllableBase : System.IComparable<SyllableBase>, System.IEquatable<SyllableBase> {
    public abstract SyllableBase CreateSyllable(int value);

    /// <summary>
    /// Starts as -1, which sets every bit: head reads 15 and body and tail read 63, the "not set"
    /// markers that the getters turn into empty strings.
    /// </summary>
    private BitVector32 data_ = new BitVector32(-1);

    protected SyllableBase() {}

    /// <summary>
    /// Section widths are fixed by the masks, so a head table may use at most 15 entries and body
    /// and tail tables at most 63 before they collide with the markers.
    /// </summary>
    private static readonly BitVector32.Section headSection = BitVector32.CreateSection(15);
    private static readonly BitVector32.Section bodySection = BitVector32.CreateSection(63, headSection);
    private static readonly BitVector32.Section tailSection = BitVector32.CreateSection(63, bodySection);

    protected abstract string[] HeadTable { get; }

    protected abstract string[] BodyTable { get; }

    protected abstract string[] TailTable { get; }

    /// <summary>
    /// Index 63 is the unset marker; an index past the end of the table is also treated as empty
    /// instead of throwing.
    /// </summary>
    public virtual string GetBody() {
        var index = data_[bodySection];
        if (index == 63 || index >= BodyTable.Length)
            return string.Empty;
        return BodyTable[index];
    }

    /// <summary>
    /// An empty value is replaced by a resolved placeholder that is looked up in the table like any
    /// other entry.
    /// </summary>
    public virtual void SetBody(string value) {
        if (value.Length == 0)
            value = StringResolver.ResolveString(1755086401);

        int index = Array.IndexOf(BodyTable, value);
        if (index != -1) {
            data_[bodySection] = index;
            return;
        }
        // Unknown values are logged to the console and stored as the 63 marker, so IsComplete
        // turns false without any exception.
        Console.WriteLine(StringResolver.ResolveString(1755056898) + value);
        data_[bodySection] = 63;
    }

    public virtual string GetTail() {
        var index = data_[tailSection];
        if (index == 63 || index >= TailTable.Length)
            return string.Empty;
        return TailTable[index];
    }

    public virtual void SetTail(string value) {
        if (value.Length == 0)
            value = StringResolver.ResolveString(1755086401);

        int index = Array.IndexOf(TailTable, value);
        if (index != -1) {
            data_[tailSection] = index;
            return;
        }
        Console.WriteLine(StringResolver.ResolveString(1755056915) + value);
        data_[tailSection] = 63;
    }

    public virtual string GetHead() {
        var index = data_[headSection];
        if (index == 63 || index >= HeadTable.Length)
            return string.Empty;
        return HeadTable[index];
    }

    /// <summary>
    /// Unlike body and tail, the failure marker for the head is 15, the largest value its 4-bit
    /// section can hold.
    /// </summary>
    protected virtual void SetHead(string value) {
        int index = Array.IndexOf(HeadTable, value);
        if (index != -1) {
            data_[headSection] = index;
            return;
        }
        Console.WriteLine(StringResolver.ResolveString(1755057120) + value);
        data_[headSection] = 15;
    }

    public byte GetBodyIndex() {
        return (byte)data_[bodySection];
    }

    /// <summary>
    /// Raw index setters do no range check; a value wider than the section is masked or spills,
    /// depending on BitVector32.
    /// </summary>
    public void SetBodyIndex(byte value) {
        data_[bodySection] = value;
    }

    public byte GetTailIndex() {
        return (byte)data_[tailSection];
    }

    public void SetTailIndex(byte value) {
        data_[tailSection] = value;
    }

    public byte GetHeadIndex() {
        return (byte)data_[headSection];
    }

    public void SetHeadIndex(byte value) {
        data_[headSection] = value;
    }

    public int GetRawValue() {
        return data_.Data;
    }

    /// <summary>
    /// Builds a syllable straight from a packed value; -1 gives the same all-unset state as a new
    /// instance.
    /// </summary>
    public static T CreateFromValue<T>(int data) where T : SyllableBase, new() {
        T val = new T();
        val.data_ = new BitVector32(data);
        return val;
    }

    /// <summary>
    /// The head is not checked, so a syllable with no tone can still count as complete.
    /// </summary>
    public bool IsComplete() {
        return GetBodyIndex() != 63 && GetTailIndex() != 63;
    }

    /// <summary>
    /// Ordering follows the packed int, so the tail index weighs most, then the body, then the
    /// head.
    /// </summary>
    public int CompareTo(SyllableBase other) {
        return data_.Data.CompareTo(other.data_.Data);
    }

    public bool Equals(SyllableBase other) {
        return data_.Data == other.data_.Data;
    }

    public static bool operator ==(SyllableBase a, SyllableBase b) {
        return ReferenceEquals(a, null) || ReferenceEquals(b, null) ? ReferenceEquals(a, b) : a.GetRawValue() == b.GetRawValue();
    }

    public static bool operator !=(SyllableBase a, SyllableBase b) {
        return !(a == b);
    }

    /// <summary>
    /// The packed value is its own hash, which keeps it consistent with Equals.
    /// </summary>
    public override int GetHashCode() {
        return GetRawValue();
    }

    public override bool Equals(object obj) {
        var other = obj as SyllableBase;
        return !ReferenceEquals(other, null) && Equals(other);
    }
}

/// <summary>
/// originalState stays fixed, while state can be changed by handlers through SetState.
/// </summary>
public sealed class CheckListItem : ValidationEventArgs {
    private ListColumn node_;
    private ListItem entry_;
    private CheckState originalState_, state_;
    private int index_;

    public CheckListItem(ListColumn node, ListItem entry, int index, CheckState originalState, CheckState state) {
        node_ = node;
        entry_ = entry;
        index_ = index;
        originalState_ = originalState;
        state_ = state;
    }

    public ListColumn GetNode() {
        return node_;
    }

    public object GetEntryValue() {
        return entry_.GetTag();
    }

    public ListItem GetEntry() {
        return entry_;
    }

    public CheckState GetOriginalState() {
        return originalState_;
    }

    public CheckState GetState() {
        return state_;
    }

    public void SetState(CheckState value) {
        state_ = value;
    }

    public int GetIndex() {
        return index_;
    }
}

/// <summary>
/// Static access to the bundled dictionary data. The main file and the metrics are loaded together
/// on first use, and entries and flags are cached for the life of the process.
/// </summary>
static class ResourceData {
    private static GlyphMetrics metrics_;
    private static DictionaryFile file_;
    private static byte[] flags_ = null;
    private static Dictionary<int, BlockFilter> records_ = new Dictionary<int, BlockFilter>();

    private static DictionaryFile GetFile() {
        if (file_ == null)
            Initialize();
        return file_;
    }

    private static void Initialize() {
        file_ = OpenFile(StringResolver.ResolveString(1755056776));
        metrics_ = new GlyphMetrics();
        LoadMetrics(file_);
    }

    public static string GetPrimaryPath() {
        return DictionaryFile.DataFolder + StringResolver.ResolveString(1755073800) + StringResolver.ResolveString(1755079171);
    }

    public static string GetSecondaryPath() {
        return DictionaryFile.DataFolder + StringResolver.ResolveString(1755056795) + StringResolver.ResolveString(1755079171);
    }

    public static GlyphMetrics GetLookup() {
        if (metrics_ == null)
            Initialize();
        return metrics_;
    }

    public static ICollection<int> GetCandidates(int code, CharacterVariant variant) {
        return GetLookup().hrq(code, variant);
    }

    public static bool AreEquivalent(int first, int second) {
        return first == second || GetLookup().bpb(first, second);
    }

    /// <summary>
    /// Caches each lookup by code, so every code hits the file only once.
    /// </summary>
    public static BlockFilter GetEntry(int code) {
        BlockFilter entry;
        if (!records_.TryGetValue(code, out entry))
            records_.Add(code, entry = GetFile().GetRecord(code));
        return entry;
    }

    /// <summary>
    /// The flag table is read once; codes that BlockCatalog cannot place, or whose index falls past
    /// the table, give 0.
    /// </summary>
    public static byte GetFlag(int code) {
        if (flags_ == null)
            flags_ = GetFile().GetLink(StringResolver.ResolveString(1755057004)).hzj();

        int index = BlockCatalog.GetLinearIndex(code);
        if (index == -1 || index >= flags_.Length)
            return 0;
        return flags_[index];
    }

    /// <summary>
    /// Layout: for each table, a group count, then for each group a key and a value count followed
    /// by the values. The widths passed to ReadInt must match the layout the data was written with, or
    /// every later read is shifted.
    /// </summary>
    public static BlockTable[] LoadRules() {
        DictionaryFile file = GetFile();
        using (Stream stream = file.GetLink(StringResolver.ResolveString(1755057022)).GetAppendix()) {
            using (var reader = new BinaryStream(stream)) {
                BlockTable[] tables = new BlockTable[CharacterInfo.GetTableCount()];
                for (int t = 0; t < tables.Length; t++) {
                    tables[t] = new BlockTable();
                    for (int groupCount = reader.ReadInt(1), g = 0; g < groupCount; g++) {
                        int key = reader.ReadInt(1);
                        for (int count = reader.ReadInt(2), c = 0; c < count; c++)
                            tables[t].Add(key, reader.ReadInt(3));
                    }
                }
                return tables;
            }
        }
    }

    /// <summary>
    /// Two passes: first every key with its value count, then all value blocks in the same key
    /// order. Each value array is sorted after reading so it can be searched by binary search.
    /// </summary>
    public static Dictionary<int, int[]> LoadSortedGroups(string name) {
        DictionaryFile file = GetFile();
        using (Stream stream = file.GetLink(name).GetAppendix()) {
            using (var reader = new BinaryStream(stream)) {
                int count = reader.ReadInt(2);
                var groups = new Dictionary<int, int[]>();
                int[] keys = new int[count];
                for (int k = 0; k < count; k++) {
                    keys[k] = reader.ReadInt(3);
                    groups[keys[k]] = new int[reader.ReadInt(2)];
                }
                for (int k = 0; k < count; k++) {
                    int[] values = groups[keys[k]];
                    for (int v = 0; v < values.Length; v++)
                        values[v] = reader.ReadInt(3);
                    Array.Sort(values);
                }
                return groups;
            }
        }
    }

    /// <summary>
    /// Unlike LoadSortedGroups, each key is followed straight by its values, and the values keep
    /// their file order. This opens its own file and disposes it on return.
    /// </summary>
    public static Dictionary<int, int[]> LoadGroupMap(string name) {
        using (DictionaryFile file = OpenFile(StringResolver.ResolveString(1755056962))) {
            using (Stream stream = file.GetLink(name).GetAppendix()) {
                using (var reader = new BinaryStream(stream)) {
                    var map = new Dictionary<int, int[]>();
                    for (int count = reader.ReadInt(2), i = 0; i < count; i++) {
                        int key = reader.ReadInt(3);
                        int length = reader.ReadInt(2);
                        int[] values = new int[length];
                        map[key] = values;
                        for (int j = 0; j < length; j++)
                            values[j] = reader.ReadInt(3);
                    }
                    return map;
                }
            }
        }
    }

    /// <summary>
    /// Entries pair a 3-byte-width read with a packed-int read, and the count is also packed.
    /// </summary>
    public static KeyValuePair<int, int>[] LoadPairs() {
        using (DictionaryFile file = OpenFile(StringResolver.ResolveString(1755056962))) {
            using (Stream stream = file.GetLink(StringResolver.ResolveString(1755056977)).GetAppendix()) {
                using (var reader = new BinaryStream(stream)) {
                    int count = reader.ReadPackedInt();
                    var pairs = new KeyValuePair<int, int>[count];
                    for (int i = 0; i < count; i++)
                        pairs[i] = new KeyValuePair<int, int>(reader.ReadInt(3), reader.ReadPackedInt());
                    return pairs;
                }
            }
        }
    }

    public static byte[] LoadRawData() {
        using (DictionaryFile file = OpenFile(StringResolver.ResolveString(1755056962))) {
            return file.GetLink(StringResolver.ResolveString(1755056928)).hzj();
        }
    }

    private static void LoadMetrics(DictionaryFile file) {
        using (Stream stream = file.GetLink(StringResolver.ResolveString(1755074176)).GetAppendix()) {
            using (var reader = new BinaryStream(stream)) {
                metrics_.bpb(reader);
            }
        }
    }

    /// <summary>
    /// Reads a user list of related characters, one group per line. A missing file returns null,
    /// not an empty map.
    /// </summary>
    public static Dictionary<int, int> LoadClusterFile(string path) {
        int groupId = 0;
        if (!File.Exists(path))
            return null;

        var map = new Dictionary<int, int>();
        using (var reader = new StreamReader(path, Encoding.Default, true)) {
            char[] separators = { ' ', '\t' };
            while (reader.Peek() != -1) {
                string[] parts = reader.ReadLine().Split(separators, StringSplitOptions.RemoveEmptyEntries);
                // Lines with fewer than two tokens, or whose first token starts with '#', are
                // skipped.
                if (parts.Length >= 2 && parts[0][0] != '#') {
                    int[] codes = Array.ConvertAll<string, int>(parts, ParseCode);
                    // Tokens that fail to parse come back as 0 or less and are dropped; a line
                    // needs two valid codes to form a group.
                    int[] valid = Array.FindAll(codes, code => code > 0);
                    if (valid.Length > 1) {
                        // groupId rises for every accepted line, even one merged into an older
                        // group, so the ids are unique but can have gaps.
                        groupId++;
                        bool found = false;
                        int existing = 0;
                        foreach (int code in valid) {
                            if (map.TryGetValue(code, out existing)) {
                                found = true;
                                break;
                            }
                        }
                        // If any code on the line is already grouped, the new codes join the first
                        // such group. Example: with 5 in group 1, the line "5 7 9" puts 7 and 9 in
                        // group 1 as well.
                        if (found) {
                            foreach (int code in valid) {
                                if (!map.ContainsKey(code))
                                    map.Add(code, existing);
                            }
                        } else {
                            // Only reached when no code is mapped yet, so the console branch fires
                            // only for a code repeated within the same line.
                            foreach (int code in valid) {
                                if (map.ContainsKey(code))
                                    Console.WriteLine(code);
                                else
                                    map.Add(code, groupId);
                            }
                        }
                    }
                }
            }
        }
        return map;
    }

    /// <summary>
    /// Collects code points from every non-comment line, dropping spaces (32) and tabs (9). A
    /// missing file returns null.
    /// </summary>
    public static List<int> LoadFilteredIds(string path) {
        if (!File.Exists(path))
            return null;

        var ids = new List<int>();
        using (var reader = new StreamReader(path, Encoding.Default, true)) {
            while (reader.Peek() != -1) {
                string line = reader.ReadLine();
                if (line.Length != 0 && line[0] != '#')
                    ids.AddRange(Array.FindAll(CodePointParser.ToUTF32Array(line), code => code != 32 && code != 9));
            }
        }
        return ids;
    }

    /// <summary>
    /// Accepts a prefixed hex token, a decimal token of more than two characters, or otherwise a
    /// character form. Tokens of two characters or fewer are never read as numbers.
    /// </summary>
    private static int ParseCode(string text) {
        if (text.Length > 2 && text.StartsWith(StringResolver.ResolveString(1755056958), StringComparison.OrdinalIgnoreCase))
            return NumberText.ParseHex(text.Substring(2), 0);
        if (text.Length > 2 && text[0] >= '0' && text[0] <= '9')
            return NumberText.ParseInt(text, 0);
        return CodePointParser.Parse(text);
    }

    public static bool HasRelation(int code, CharacterVariant variant) {
        return GetLookup().HasVariant(code, variant);
    }

    private static DictionaryFile OpenFile(string name) {
        string path = DictionaryFile.DataFolder + name + StringResolver.ResolveString(1755056951);
        if (File.Exists(path))
            return DictionaryFile.OpenRead(path);
        return DictionaryFile.OpenRead(DictionaryFile.BaseDirectory + name + StringResolver.ResolveString(1755056951));
    }
}

public sealed class ValueEventArgs : EventArgs {
    private readonly GroupDescriptor value_;

    public ValueEventArgs(GroupDescriptor value) {
        value_ = value;
    }

    public GroupDescriptor GetValue() {
        return value_;
    }
}

sealed class SyllableParser : SyllableBase, System.IEquatable<SyllableParser> {

    public SyllableParser() {}

    public static string[] heads = {
        StringResolver.ResolveString(1755057080),
        StringResolver.ResolveString(1755057079),
        StringResolver.ResolveString(1755057026),
        StringResolver.ResolveString(1755057049),
        StringResolver.ResolveString(1755057044)
    };

    public static string[] prefixes = {
        StringResolver.ResolveString(1755055203),
        StringResolver.ResolveString(1755055224),
        StringResolver.ResolveString(1755055217),
        StringResolver.ResolveString(1755057059)
    };

    public static string[] bodies = {
        StringResolver.ResolveString(1755055182),
        StringResolver.ResolveString(1755055174),
        StringResolver.ResolveString(1755055198),
        StringResolver.ResolveString(1755055190),
        StringResolver.ResolveString(1755055150),
        StringResolver.ResolveString(1755055142),
        StringResolver.ResolveString(1755057067),
        StringResolver.ResolveString(1755055166),
        StringResolver.ResolveString(1755055158),
        StringResolver.ResolveString(1755055118),
        StringResolver.ResolveString(1755055110),
        StringResolver.ResolveString(1755055134),
        StringResolver.ResolveString(1755055126),
        StringResolver.ResolveString(1755055342),
        StringResolver.ResolveString(1755055334),
        StringResolver.ResolveString(1755055358),
        StringResolver.ResolveString(1755055350),
        StringResolver.ResolveString(1755055310),
        StringResolver.ResolveString(1755055302),
        StringResolver.ResolveString(1755055326),
        StringResolver.ResolveString(1755055203),
        StringResolver.ResolveString(1755055224),
        StringResolver.ResolveString(1755055217),
        StringResolver.ResolveString(1755086401)
    };

    public static string[] tails = {
        StringResolver.ResolveString(1755067822),
        StringResolver.ResolveString(1755055318),
        StringResolver.ResolveString(1755055278),
        StringResolver.ResolveString(1755055270),
        StringResolver.ResolveString(1755055294),
        StringResolver.ResolveString(1755055286),
        StringResolver.ResolveString(1755055246),
        StringResolver.ResolveString(1755055239),
        StringResolver.ResolveString(1755055260),
        StringResolver.ResolveString(1755055253),
        StringResolver.ResolveString(1755055458),
        StringResolver.ResolveString(1755055483),
        StringResolver.ResolveString(1755055472),
        StringResolver.ResolveString(1755055433),
        StringResolver.ResolveString(1755055431),
        StringResolver.ResolveString(1755055452),
        StringResolver.ResolveString(1755055445),
        StringResolver.ResolveString(1755055394),
        StringResolver.ResolveString(1755055416),
        StringResolver.ResolveString(1755057106),
        StringResolver.ResolveString(1755055409),
        StringResolver.ResolveString(1755055374),
        StringResolver.ResolveString(1755055364),
        StringResolver.ResolveString(1755055378),
        StringResolver.ResolveString(1755055595),
        StringResolver.ResolveString(1755055584),
        StringResolver.ResolveString(1755055609),
        StringResolver.ResolveString(1755055607),
        StringResolver.ResolveString(1755055554),
        StringResolver.ResolveString(1755055577),
        StringResolver.ResolveString(1755055575),
        StringResolver.ResolveString(1755055533),
        StringResolver.ResolveString(1755055547),
        StringResolver.ResolveString(1755055542),
        StringResolver.ResolveString(1755057059),
        StringResolver.ResolveString(1755055198),
        StringResolver.ResolveString(1755086401)
    };
    static char[] parseVowels = StringResolver.ResolveString(1755055503).ToCharArray();
    static char[] markedVowels = StringResolver.ResolveString(1755055732).ToCharArray();
    static char[] parseNasals = StringResolver.ResolveString(1755055677).ToCharArray();
    static char[] markedNasals = StringResolver.ResolveString(1755055630).ToCharArray();
    static char[] plainVowels = {'A', 'E', 'I', 'O', 'U', 'V'};

    protected override string[] TailTable {
        get { return tails; }
    }

    protected override string[] BodyTable {
        get { return bodies; }
    }

    protected override string[] HeadTable {
        get { return heads; }
    }

    /// <summary>
    /// Reads a syllable given either with tone marks or with a trailing tone digit. Marked letters
    /// are folded to plain uppercase letters while the tone slot is saved in pos.
    /// </summary>
    public static SyllableParser Parse(string value) {
        var syllable = new SyllableParser();
        var temp = value.ToUpperInvariant().ToCharArray();
        int index = -1, pos = -1;
        for (int i = 0; i < temp.Length; i++) {
            char c = temp[i];
            if (c == 220)
                temp[i] = 'V';
            else if (c == 609)
                temp[i] = 'G';
            else if ((index = Array.IndexOf(parseVowels, c)) != -1) {
                // parseVowels is laid out in groups of six per tone, in the same order as
                // plainVowels: index % 6 picks the plain vowel and index / 6 the tone. For
                // example, index 8 gives plainVowels[2], 'I', with tone slot 1.
                temp[i] = plainVowels[index % 6];
                // A second marked vowel makes the input ambiguous, so the result is the all-unset
                // syllable made from -1.
                if (pos != -1) {
                    Console.WriteLine(StringResolver.ResolveString(1755057137) + value);
                    return CreateFromValue<SyllableParser>(-1);
                } else
                    pos = index / 6;
            } else if (c == 258) {
                temp[i] = 'A';
                pos = 2;
            } else if (c == 334) {
                temp[i] = 'O';
                pos = 2;
            } else if (c == 364) {
                temp[i] = 'U';
                pos = 2;
            } else if (c == 300) {
                temp[i] = 'I';
                pos = 2;
            } else if ((index = Array.IndexOf(parseNasals, c)) != -1) {
                temp[i] = 'N';
                // Nasal marks are stored one per tone starting at slot 1, so the nasal at index 0
                // gives pos 1.
                pos = index + 1;
            } else if (c == 7742) {
                temp[i] = 'M';
                pos = 1;
            } else if (c == 505) {
                temp[i] = 'N';
                pos = 3;
            }
        }
        value = new string(temp);

        // Body length defaults to one letter, and a two-letter prefix match widens it to two.
        int seek = 1;
        foreach (var prefix in prefixes) {
            if (value.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) {
                seek = 2;
                break;
            }
        }
        // A body starting with "NG" is refused so that the whole string goes to the tail.
        if (Array.IndexOf(bodies, value.Substring(0, seek)) != -1
            && !(value.Length > 1 && value[0] == 'N' && value[1] == 'G')) {
            syllable.SetBody(value.Substring(0, seek));
        } else {
            // Without a matching body, the tail starts at position 0 and the body is set from the
            // empty string, which maps to the placeholder entry.
            seek = 0;
            syllable.SetBody(string.Empty);
        }

        // A tone taken from a mark becomes the head index directly, and everything after the body
        // is the tail.
        if (pos != -1) {
            syllable.SetHeadIndex((byte)pos);
            syllable.SetTail(value.Substring(seek));
        } else {
            char c = value[value.Length - 1];
            // Digits '1' to '5' give head indices 0 to 4, and the digit is cut off the tail.
            // Example: a value ending in '3' gets head 2.
            byte bisl = (byte)(c - '1');
            if (bisl < 0 || bisl > 4) {
                // A trailing combining grave or macron also sets the tone, and the mark is cut off
                // the tail.
                if (c == '\u0300') {
                    syllable.SetHeadIndex(3);
                    syllable.SetTail(value.Substring(seek, value.Length - seek - 1));
                } else if (c == '\u0304') {
                    syllable.SetHeadIndex(0);
                    syllable.SetTail(value.Substring(seek, value.Length - seek - 1));
                } else {
                    // With no digit and no mark, head 4 is used, which ToString and Normalize
                    // treat as the toneless form.
                    syllable.SetHeadIndex(4);
                    syllable.SetTail(value.Substring(seek));
                }
            } else {
                syllable.SetHeadIndex(bisl);
                syllable.SetTail(value.Substring(seek, value.Length - seek - 1));
            }
        }
        return syllable;
    }

    public override SyllableBase CreateSyllable(int value) {
        return CreateFromValue<SyllableParser>(value);
    }

    /// <summary>
    /// Emits body, tail and tone digit; placeholder body or tail entries print as nothing, and head
    /// index heads.Length - 1 prints no digit.
    /// </summary>
    public override string ToString() {
        return (GetBody() != StringResolver.ResolveString(1755086401) ? GetBody() : string.Empty)
               + (GetTail() != StringResolver.ResolveString(1755086401) ? GetTail() : string.Empty)
               + (GetHeadIndex() < heads.Length - 1 ? (GetHeadIndex() + 1).ToString() : string.Empty);
    }

    public string Normalize() {
        string bisl = GetBody() != StringResolver.ResolveString(1755086401) ? GetBody().ToLowerInvariant() : string.Empty;
        string ying = GetTail() != StringResolver.ResolveString(1755086401) ? GetTail() : string.Empty;
        // Head 4 is the toneless form, so the text is left unmarked apart from lowercasing.
        if (GetHeadIndex() != 4) {
            if (ying.IndexOf('A') != -1)
                ying = GetTail().Replace('A', markedVowels[GetHeadIndex() * 6]);
            else if (ying.IndexOf('E') != -1)
                ying = GetTail().Replace('E', markedVowels[GetHeadIndex() * 6 + 1]);
            else if (ying.IndexOf('I') != -1 && ying != StringResolver.ResolveString(1755057106))
                ying = GetTail().Replace('I', markedVowels[GetHeadIndex() * 6 + 2]);
            else if (ying.IndexOf('O') != -1)
                ying = GetTail().Replace('O', markedVowels[GetHeadIndex() * 6 + 3]);
            else if (ying.IndexOf('U') != -1)
                ying = GetTail().Replace('U', markedVowels[GetHeadIndex() * 6 + 4]);
            else if (ying.IndexOf('V') != -1)
                ying = GetTail().Replace('V', markedVowels[GetHeadIndex() * 6 + 5]);
            else if (ying.Length == 0 && GetBody() == StringResolver.ResolveString(1755057067))
                bisl = GetBody().Replace('N', markedNasals[GetHeadIndex() - 1]).ToLowerInvariant();
            else if (ying == StringResolver.ResolveString(1755057059))
                ying = GetTail().Replace('N', markedNasals[GetHeadIndex() - 1]).ToLowerInvariant();
        }
        ying = ying.ToLowerInvariant();
        return bisl + ying;
    }

    /// <summary>
    /// Compares the three indices one by one, which gives the same result as comparing the packed
    /// value.
    /// </summary>
    public bool Equals(SyllableParser other) {
        return GetBodyIndex() == other.GetBodyIndex() && GetTailIndex() == other.GetTailIndex() && GetHeadIndex() == other.GetHeadIndex();
    }
}
