using System;
using System.IO;
using System.Collections.Generic;

// Hashed string table of the dictionary file
sealed partial class HashedStringTable : IAttributeWritable {
	int strCount;
	int strOffsetsOffset;
	int strGroupsOffset;
	int wordCount;
	int cntDuplication;
	int maxGroupSize;
	int refTableOffset;
	int[] refTable;
	int refTableCount;
	int strLengthTotal;
	BinaryStream _in;
	Dictionary<int, int> refIndexes;
	bool compressionEnabled;
	Dictionary<string, IntSequence> strings = new Dictionary<string, IntSequence>();
	/// <summary>
	/// Reads and writes go through this one stream, so every lookup moves its position; callers
	/// must not rely on where it is left.
	/// </summary>
	public HashedStringTable(BinaryStream input) {
		_in = input;
	}

	// Get dictionary word count
	internal int GetCount() {
		// A positive wordCount means the table was loaded from a file; otherwise the count comes
		// from entries added in memory before saving.
		if (wordCount > 0) {
			return wordCount; // Binary read
		} else {
			return strings.Count;
		}
	}

	// Encode strings through the code point reference table
	internal bool IsCompressionEnabled() {
		return compressionEnabled;
	}

	internal void SetCompressionEnabled(bool value) {
		compressionEnabled = value;
	}

	// Find
	internal IntSequence FindEntry(string input) {
		if (string.IsNullOrEmpty(input)) return null;
		// The bucket index must use the same hash and modulus as WriteCache, or lookups land in
		// the wrong bucket after a save.
		int strHashCode = HashFunctions.FNV1Hash32(input) % strCount;
		_in.Seek(strOffsetsOffset, strHashCode * 4);
		int strOffset = _in.ReadInt(4);
		// A zero offset marks an empty bucket, because the first group is written after the 4-byte
		// group count and never sits at offset 0.
		if (strOffset == 0) return null;
		_in.Seek(strGroupsOffset, strOffset);

		// Every entry in the group is read in full, even on a miss, so the stream moves on to the
		// next string.
		int groupSize = _in.ReadPackedInt();
		for (int i = groupSize - 1; i >= 0; i--) {
			string str = ReadEncodedString(_in);
			IntSequence item = new IntSequence(_in);
			if (str == input) return item;
		}
		return null;
	}

	// Lookup
	internal string ReadKeyAt(int index) {
		// The index is a byte offset relative to the string groups, such as one stored by
		// GetEntries, not an ordinal.
		_in.Seek(strGroupsOffset, index);
		return ReadEncodedString(_in);
	}

	// Lookup list
	internal IList<string> ReadKeys(List<int> indices) {
		string[] ret = new string[indices.Count];
		for (int i = 0; i < ret.Length; i++) {
			_in.Seek(strGroupsOffset, indices[i]);
			ret[i] = ReadEncodedString(_in);
		}
		return ret;
	}

	// Strings read
	string ReadEncodedString(BinaryStream _in) {
		// Indices past the table end become '?' instead of throwing, so a damaged file still gives
		// readable keys.
		if (refTableCount > 0) {
			int[] tmp = _in.ReadArrayToEnd();
			return CodePointParser.FromUTF32Array(Array.ConvertAll(tmp, delegate (int i) { return (i >= refTableCount) ? (int)'?' : refTable[i]; }));
		}

		return _in.ReadString0();
	}

	internal ICollection<KeyValuePair<string, IntSequence>> GetEntries() {
		// Entries added in memory take priority over the file's contents.
		if (strings.Count > 0) return strings;
		// Both values come from LoadAttributes; without them the size of the result array is
		// unknown.
		if (strGroupsOffset == 0 || wordCount == 0) throw new DataFormatException("Metadata was not defined.");
		_in.Seek(strGroupsOffset);
		int groupCount = _in.ReadInt(4);
		KeyValuePair<string, IntSequence>[] entries = new KeyValuePair<string, IntSequence>[wordCount];
		int index = -1;
		for (int i = groupCount - 1; i >= 0; i--) {
			for (int j = _in.ReadPackedInt() - 1; j >= 0; j--) {
				// This offset is taken before the string is read, so it points at the key and can
				// be passed back to ReadKeyAt.
				int keyOffset = _in.GetPosition() - strGroupsOffset;
				entries[++index] = new KeyValuePair<string, IntSequence>(ReadEncodedString(_in), new IntSequence(keyOffset, new IntSequence(_in)));
			}
		}
		return entries;
	}

	// Add entry
	internal void AddOrUpdateEntry(string str, int offset) {
		if (strings.TryGetValue(str, out IntSequence p)) {
			p.Append(offset);
		} else {
			strings.Add(str, new IntSequence(offset));
		}
	}

	// Distribute the strings over the hash buckets
	HashBucket[] WriteCache() {
		// The prime is derived from the count plus one, so even an empty table gets a bucket array
		// with at least one slot.
		strCount = HashFunctions.FNV1GetPrime(strings.Count + 1);
		Console.WriteLine("Word count : " + strings.Count);
		Console.WriteLine("Prime number: " + strCount);
		HashBucket[] gts = new HashBucket[strCount];
		// Add in sequence
		foreach (KeyValuePair<string, IntSequence> i in strings) {
			string str = i.Key; // encoded string
			int strHashCode = HashFunctions.FNV1Hash32(str) % strCount;
			if (gts[strHashCode] == null) {
				gts[strHashCode] = new HashBucket(str);
			} else {
				// Each collision counts once, so strings.Count minus cntDuplication is later
				// written as the group count, the number of filled buckets.
				cntDuplication++;
				gts[strHashCode].AddDuplication(str);
			}
		}
		return gts;
	}

	// Create reference table
	CodePointCount[] CreateRefTableIndices() {
		// Get character frequencies
		strLengthTotal = 0;
		Dictionary<int, int> strrefs = new Dictionary<int, int>(8192);
		foreach (KeyValuePair<string, IntSequence> e in strings) {
			int[] intstr = CodePointParser.ToUTF32Array(e.Key);
			foreach (int i in intstr) {
				if (strrefs.TryGetValue(i, out int freq)) {
					strrefs[i] = ++freq;
				} else {
					strrefs[i] = 1;
				}
			}
			strLengthTotal += intstr.Length;
		}
		// Each distinct code point gets one slot; the index becomes its compact code.
		refTableCount = strrefs.Count;
		// Create reference table indices
		CodePointCount[] arr = new CodePointCount[refTableCount];
		{
			int i = -1;
			foreach (KeyValuePair<int, int> p in strrefs) arr[++i] = new CodePointCount(p.Key, p.Value);
			// Sorting by falling frequency gives the most common characters the smallest indices,
			// and packed codes are shorter for smaller values.
			Array.Sort(arr, delegate (CodePointCount a, CodePointCount b) { return b.GetCount().CompareTo(a.GetCount()); });
		}
		return arr;
	}

	// Write reference table
	void WriteRefTable(CodePointCount[] arr) {
		// The offset must be saved before writing, since it is stored as attribute 83 and read
		// back by LoadAttributes.
		refTableOffset = _in.GetPosition();
		refIndexes = new Dictionary<int, int>(refTableCount);
		int writeTest = -1;
		using (MemoryStream ms = new MemoryStream(refTableCount * 3)) {
			using (BinaryStream _out = new BinaryStream(ms)) {
				_out.WritePackedInt(refTableCount);
				foreach (CodePointCount elem in arr) {
					// Three bytes hold any code point up to 0x10FFFF.
					_out.WriteInt(elem.GetCode(), 3); // Write character code
					// refIndexes maps a code point back to its position in the sorted array;
					// WriteString uses it through RefTableIndex.
					refIndexes.Add(elem.GetCode(), ++writeTest);
				}
				ms.Flush();
				_in.WriteCompressed(ms.ToArray(), Dict.CompressionAlgorithm.Zlib); // Create reference table
			}
		}
	}

	// Write string table
	int[] WriteStringTables(HashBucket[] gts) {
		strGroupsOffset = _in.GetPosition();
		// Group offsets are relative to this position, which matches the base that FindEntry gives
		// to Seek.
		long groupsStart = _in.GetPosition();
		_in.WriteInt(strings.Count - cntDuplication, 4);
		int[] strOffsets = new int[gts.Length];

		// Write element
		for (int i = 0; i < gts.Length; i++) {
			HashBucket gt = gts[i]; // string store
			if (gt == null) continue;
			// Current string offset
			strOffsets[i] = (int)(_in.GetPosition() - groupsStart);

			IList<string> list = gt.GetItems(); // getting duplication items
			_in.WritePackedInt(list.Count); // Writes strings group length
			foreach (string str in list) {
				int strOffsetPos = (int)(_in.GetPosition() - groupsStart);
				WriteString(_in, str);
				IntSequence item = strings[str];
				item.WriteCompressed(_in, true);
				// After saving, each entry records where its key starts inside the groups.
				strings[str] = new IntSequence(strOffsetPos, item);
			}
			if (list.Count > maxGroupSize) maxGroupSize = list.Count; // Largest group
		}
		Console.WriteLine("word count with the same character code : " + cntDuplication);
		Console.WriteLine("max word count with the same character code : " + maxGroupSize);
		Console.WriteLine("Appearance word count of the same character code : " + (int)(_in.GetPosition() - groupsStart));
		return strOffsets;
	}

	// Strings write
	void WriteString(BinaryStream output, string str) {
		// The encoding must match ReadEncodedString: a reference table present on write needs one
		// present on read.
		if (refTableCount > 0) {
			int[] codes = CodePointParser.ToUTF32Array(str);
			// A character missing from refIndexes throws here, so the reference table must be built
			// from these same strings.
			codes = Array.ConvertAll(codes, new Converter<int, int>(RefTableIndex));
			output.WriteCodes(codes);
			return;
		}
		output.WriteString0(str);
	}

	// Write string group offset table
	void WriteStringGroupOffsetOffset(int[] arrGroupOffset) {
		strOffsetsOffset = _in.GetPosition(); // Create string group offset
		int test = 0;
		foreach (int offset in arrGroupOffset) {
			_in.WriteInt(offset, 4);
			test += 4;
		}
		Console.WriteLine("Number of items in StrOffsets and GroupOffsetOffset test: " + test);
	}

	// Create binary
	internal void Save() {
		// Order matters: buckets fix strCount, the reference table must exist before strings are
		// encoded, and the offset table needs the group offsets.
		var str_gts = WriteCache();
		if (IsCompressionEnabled()) {
			var idx_ref = CreateRefTableIndices();
			WriteRefTable(idx_ref);
		}
		var arrGroupOffset = WriteStringTables(str_gts);
		WriteStringGroupOffsetOffset(arrGroupOffset);
	}

	// Read metadata
	public void LoadAttributes(IList<AttributeEntry> mt) {
		if (mt == null) throw new DataFormatException(StringResolver.ResolveString(1755114433));
		wordCount = AttributeReader.GetRequired<int>(mt, (byte)80);
		strCount = AttributeReader.GetRequired<int>(mt, (byte)97);
		strOffsetsOffset = AttributeReader.GetRequired<int>(mt, (byte)98);
		strGroupsOffset = AttributeReader.GetRequired<int>(mt, (byte)99);
		refTableOffset = AttributeReader.GetValueOrDefault<int>(mt, 83, 0);
		// A zero or missing offset means strings are stored plain, and refTableCount stays 0.
		if (refTableOffset > 0) {
			// The stream position is restored afterwards, so loading attributes does not disturb
			// the caller's reading.
			long position = _in.GetPosition();
			_in.Seek(refTableOffset);
			using (MemoryStream ms = new MemoryStream(_in.ReadBytes(), false)) {
				using (BinaryStream reader = new BinaryStream(ms)) {
					int refCount = reader.ReadPackedInt();
					// The count inside the compressed block must equal attribute 82; a mismatch
					// rejects the file.
					if (refCount != AttributeReader.GetRequired<int>(mt, (byte)82)) throw new DataFormatException("Illegal dictionary format.");
					refTableCount = refCount;
					refTable = new int[refCount];
					for (int i = 0; i < refCount; i++) refTable[i] = reader.ReadInt(3);
				}
			}
			_in.Seek(position);
		}
	}

	// Write metadata
	void IAttributeWritable.WriteAttributes(IList<AttributeEntry> mt) {
		CollectionHelper.AddRange<AttributeEntry>(mt, new AttributeEntry[] {
			new AttributeEntry((byte)80, GetCount()),
			new AttributeEntry((byte)97, strCount),
			new AttributeEntry((byte)98, strOffsetsOffset),
			new AttributeEntry((byte)99, strGroupsOffset)
		});
		// Attributes 82 and 83 are written only when a reference table exists, matching the
		// optional read in LoadAttributes.
		if (refTableCount > 0) {
			CollectionHelper.AddRange<AttributeEntry>(mt, new AttributeEntry[] {
				new AttributeEntry((byte)82, refTableCount),
				new AttributeEntry((byte)83, refTableOffset)
			});
		}
	}

	// Reference table index of a character code
	int RefTableIndex(int code) {
		// Unknown code points throw.
		if (refIndexes.TryGetValue(code, out int rst)) return rst;
		throw new IndexOutOfRangeException("Index was not found :" + char.ConvertFromUtf32(code) + "");
	}

	partial struct CodePointCount {
		int code;
		int value;
		public CodePointCount(int c, int v) { code = c; value = v; }
		public override string ToString() { return char.ConvertFromUtf32(code) + "\t" + value; }
	}
}
