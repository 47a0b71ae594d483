/*
 * Static access to the bundled dictionary resources. The main dictionary file and the glyph
 * metrics load together on first use of either and are kept in static fields; records and the flag
 * table are cached on first use as well. Three loaders instead open a separate file on each call
 * and dispose it before returning. Two text loaders read code-point groupings and ID lists from
 * plain files and return null when the file does not exist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

static class ResourceData {
    private static GlyphMetrics metrics_;
    private static DictionaryFile file_;
    private static byte[] flags_ = null;
    /// <summary>
    /// Per-code record cache, filled only by GetEntry.
    /// </summary>
    private static Dictionary<int, BlockFilter> records_ = new Dictionary<int, BlockFilter>();

    private static DictionaryFile GetFile() {
        if (file_ == null)
            Initialize();
        return file_;
    }

    private static void Initialize() {
        file_ = OpenFile(StringResolver.ResolveString(1755056776));
        // metrics_ must exist before LoadMetrics runs, because LoadMetrics reads into it.
        metrics_ = new GlyphMetrics();
        LoadMetrics(file_);
    }

    public static string GetPrimaryPath() {
        // Both paths share the data folder and the final part and differ only in the middle part.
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
        return GetLookup().GetVariants(code, variant);
    }

    /// <summary>
    /// Equal codes return early, so the metrics load only when the codes differ.
    /// </summary>
    public static bool AreEquivalent(int first, int second) {
        return first == second || GetLookup().IsVariant(first, second);
    }

    public static BlockFilter GetEntry(int code) {
        BlockFilter entry;
        // A null record is cached too, since TryGetValue finds a stored null, so the file is asked
        // once per code.
        if (!records_.TryGetValue(code, out entry))
            records_.Add(code, entry = GetFile().GetRecord(code));
        return entry;
    }

    public static byte GetFlag(int code) {
        if (flags_ == null)
            flags_ = GetFile().GetLink(StringResolver.ResolveString(1755057004)).GetData();

        int index = BlockCatalog.GetLinearIndex(code);
        // Codes with no linear index (-1) or past the loaded table read as 0 instead of throwing.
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
        using (Stream stream = file.GetLink(StringResolver.ResolveString(1755057022)).OpenRead()) {
            using (var reader = new BinaryStream(stream)) {
                BlockTable[] tables = new BlockTable[CharacterInfo.GetTableCount()];
                for (int t = 0; t < tables.Length; t++) {
                    tables[t] = new BlockTable();
                    // Per group: key in 1 byte, value count in 2, each value in 3; one group with
                    // key 5 and two values takes 1 + 2 + 2×3 = 9 bytes after the group count.
                    for (int groupCount = reader.ReadInt(1), g = 0; g < groupCount; g++) {
                        int key = reader.ReadInt(1);
                        // The key is added once per value, so a group of n values makes n Add
                        // calls.
                        for (int count = reader.ReadInt(2), c = 0; c < count; c++)
                            tables[t].Add(key, reader.ReadInt(3));
                    }
                }
                return tables;
            }
        }
    }

    public static Dictionary<int, int[]> LoadSortedGroups(string name) {
        DictionaryFile file = GetFile();
        using (Stream stream = file.GetLink(name).OpenRead()) {
            using (var reader = new BinaryStream(stream)) {
                // All keys and sizes come first, then every group's values in the same key order,
                // so the two passes must run in this order.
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
                    // Each group is sorted ascending after reading, whatever order the stream
                    // held.
                    Array.Sort(values);
                }
                return groups;
            }
        }
    }

    public static Dictionary<int, int[]> LoadGroupMap(string name) {
        // Opens its own file and disposes it on return, apart from the cached main file.
        using (DictionaryFile file = OpenFile(StringResolver.ResolveString(1755056962))) {
            using (Stream stream = file.GetLink(name).OpenRead()) {
                using (var reader = new BinaryStream(stream)) {
                    var map = new Dictionary<int, int[]>();
                    // Unlike LoadSortedGroups, each key is followed at once by its length and
                    // values, the values keep stream order, and a repeated key keeps its last
                    // group.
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
            using (Stream stream = file.GetLink(StringResolver.ResolveString(1755056977)).OpenRead()) {
                using (var reader = new BinaryStream(stream)) {
                    int count = reader.ReadPackedInt();
                    var pairs = new KeyValuePair<int, int>[count];
                    for (int i = 0; i < count; i++)
                        pairs[i] = new KeyValuePair<int, int>(reader.ReadInt(3), reader.ReadPackedInt());
                    // Pairs keep the order they had in the stream.
                    return pairs;
                }
            }
        }
    }

    public static byte[] LoadRawData() {
        using (DictionaryFile file = OpenFile(StringResolver.ResolveString(1755056962))) {
            // The returned array stays usable after the file is disposed.
            return file.GetLink(StringResolver.ResolveString(1755056928)).GetData();
        }
    }

    private static void LoadMetrics(DictionaryFile file) {
        using (Stream stream = file.GetLink(StringResolver.ResolveString(1755074176)).OpenRead()) {
            using (var reader = new BinaryStream(stream)) {
                metrics_.Read(reader);
            }
        }
    }

    public static Dictionary<int, int> LoadClusterFile(string path) {
        int groupId = 0;
        if (!File.Exists(path))
            return null;

        var map = new Dictionary<int, int>();
        using (var reader = new StreamReader(path, Encoding.Default, true)) {
            char[] separators = { ' ', '\t' };
            while (reader.Peek() != -1) {
                string[] parts = reader.ReadLine().Split(separators, StringSplitOptions.RemoveEmptyEntries);
                // A line needs at least two tokens and is skipped when its first token starts with
                // '#'.
                if (parts.Length >= 2 && parts[0][0] != '#') {
                    int[] codes = Array.ConvertAll<string, int>(parts, ParseCode);
                    // Codes of 0 or below are dropped, and the line counts only if two or more
                    // remain.
                    int[] valid = Array.FindAll(codes, code => code > 0);
                    if (valid.Length > 1) {
                        // groupId advances for every counted line, even one merged into an
                        // existing group, so IDs can skip: "a b" gets 1, "b c" adds c to 1, and "d
                        // e" gets 3.
                        groupId++;
                        bool found = false;
                        int existing = 0;
                        foreach (int code in valid) {
                            // The first already-mapped code in line order decides which group the
                            // line joins.
                            if (map.TryGetValue(code, out existing)) {
                                found = true;
                                break;
                            }
                        }
                        if (found) {
                            foreach (int code in valid) {
                                if (!map.ContainsKey(code))
                                    map.Add(code, existing);
                            }
                        } else {
                            foreach (int code in valid) {
                                // No code was mapped before this line, so only a code repeated
                                // within the line gets here: in "a b a" the second a is printed.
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

    private static int ParseCode(string text) {
        // Text longer than two characters that starts with the resolved prefix is parsed as hex
        // from its third character on.
        if (text.Length > 2 && text.StartsWith(StringResolver.ResolveString(1755056958), StringComparison.OrdinalIgnoreCase))
            return NumberText.ParseHex(text.Substring(2), 0);
        // Digit-led text longer than two characters parses as decimal; shorter text such as "7" or
        // "12" falls through and is read as characters.
        if (text.Length > 2 && text[0] >= '0' && text[0] <= '9')
            return NumberText.ParseInt(text, 0);
        return CodePointParser.Parse(text);
    }

    public static bool HasRelation(int code, CharacterVariant variant) {
        return GetLookup().HasVariant(code, variant);
    }

    private static DictionaryFile OpenFile(string name) {
        string path = DictionaryFile.DataFolder + name + StringResolver.ResolveString(1755056951);
        // The data folder copy wins; otherwise the copy with the same name and suffix in the base
        // directory is opened.
        if (File.Exists(path))
            return DictionaryFile.OpenRead(path);
        return DictionaryFile.OpenRead(DictionaryFile.BaseDirectory + name + StringResolver.ResolveString(1755056951));
    }
}
