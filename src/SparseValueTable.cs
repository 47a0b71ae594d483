using System;
using System.Collections.Generic;
using System.IO;

/// <summary>Stores value sequences per code point in dense range tables and a sparse table.</summary>
internal sealed partial class SparseValueTable : IAttributeWritable
{
	private readonly BinaryStream dictionary;
	private bool perCodepoint;
	private int offset;
	private RangeSection[] indexTables;
	private int indexEncodedBytes;
	private int totalIndexedCodepoints;
	private Dictionary<int, IntSequence> sparseGrid;

	/// <summary>Initializes a new instance of the <see cref="SparseValueTable"/> class.</summary>
	/// <param name="dictionary">The underlying stream.</param>
	internal SparseValueTable(BinaryStream dictionary)
	{
		this.dictionary = dictionary;
	}

	/// <summary>Initializes a new instance of the <see cref="SparseValueTable"/> class.</summary>
	/// <param name="dictionary">The underlying stream.</param>
	/// <param name="ranges">The covered ranges.</param>
	internal SparseValueTable(BinaryStream dictionary, ICollection<IndexRange> ranges)
	{
		this.dictionary = dictionary;
		indexTables = new RangeSection[ranges.Count];
		int num = -1;
		foreach (IndexRange searchLocation in ranges)
			this.indexTables[++num] = new RangeSection(searchLocation, true);
	}

	/// <summary>Initializes a new instance of the <see cref="SparseValueTable"/> class.</summary>
	/// <param name="dictionary">The underlying stream.</param>
	/// <param name="data">The data.</param>
	internal SparseValueTable(BinaryStream dictionary, IList<AttributeEntry> data)
	{
		// A field is never set before the constructor body runs, so this check cannot throw when
		// reached from here.
		if (indexTables != null)
			throw new InvalidOperationException(StringResolver.ResolveString(1755111945));
		this.dictionary = dictionary;
		this.perCodepoint = AttributeReader.GetValue<bool>(data, 3);
		this.indexEncodedBytes = AttributeReader.GetValue<int>(data, 1);
		this.totalIndexedCodepoints = AttributeReader.GetValue<int>(data, 4);
		// Each entry under key 6 holds the saved attributes of one range section, in the order
		// WriteAttributes wrote them.
		IList<IList<AttributeEntry>> list = AttributeReader.ChainValues<IList<AttributeEntry>>(data, 6);
		this.indexTables = new RangeSection[list.Count];
		for (int i = 0; i < list.Count; i++)
			this.indexTables[i] = new RangeSection(list[i]);
		// The stream position is saved first and restored at the end, so loading the sparse block
		// leaves the caller's read position where it was.
		long current = this.dictionary.GetPosition();
		this.offset = AttributeReader.GetValue<int>(data, 2);
		// An offset of zero means Save wrote no sparse block, so there is nothing to read.
		if (this.offset != 0)
		{
			this.dictionary.Seek(this.offset);
			using (MemoryStream input = new MemoryStream(this.dictionary.ReadBytes(), false))
			{
				using (BinaryStream es = new BinaryStream(input))
				{
					// The block begins with a packed entry count, followed by that many key and
					// sequence pairs.
					int num = es.ReadPackedInt();
					this.sparseGrid = new Dictionary<int, IntSequence>(num);
					for (int j = 0; j < num; j++)
					{
						int key = es.ReadPackedInt();
						this.sparseGrid[key] = new IntSequence(es);
					}
				}
			}
		}
		this.dictionary.Seek(current);
	}

	public RecordWriter GetExtras()
	{
		if (attributes == null)
			attributes = new RecordWriter();
		return attributes;
	}

	/// <summary>Gets the total number of unique codepoints stored within.</summary>
	/// <returns>A <see cref="System.Int32"/> value.</returns>
	internal int GetCount()
	{
		return this.totalIndexedCodepoints;
	}

	/// <summary>Gets the ranges that hold values, with the number of populated code points of each.</summary>
	/// <returns>A sequence of range and count pairs.</returns>
	internal IEnumerable<KeyValuePair<IndexRange, int>> GetCoveredRanges()
	{
		List<KeyValuePair<IndexRange, int>> list = new List<KeyValuePair<IndexRange, int>>(this.indexTables.Length);
		foreach (RangeSection indexTable in this.indexTables)
		{
			if (indexTable.PopulatedCodepointCount != 0)
			{
				list.Add(new KeyValuePair<IndexRange, int>(indexTable.SearchLocation, indexTable.PopulatedCodepointCount));
			}
		}
		return list;
	}

	/// <summary>Gets the number of value combinations for the given criteria.</summary>
	/// <param name="criteria">The criteria.</param>
	/// <returns>A <see cref="System.Int32"/> value.</returns>
	internal int CountCombinations(int[] criteria)
	{
		// The product counts each criterion's options as its filtered candidates plus one for
		// leaving it out. For example, 3 and 4 candidates give 4 x 5 = 20.
		int product = 1;
		foreach (int codePoint in criteria)
		{
			ICollection<int> collection = ResourceData.GetCandidates(codePoint, CharacterVariant.AllVariants);
			if (collection != null)
			{
				collection = CollectionHelper.FilterList<int>(collection, delegate(int v)
				{
					return this.HasValueFor(v);
				});
				if (CollectionHelper.HasItems<int>(collection))
				{
					product *= collection.Count + 1;
					// Stops multiplying once the product passes 1024, so the result is only exact
					// up to that bound and cannot overflow on long criteria lists.
					if (product > 1024)
						return product;
				}
			}
		}
		return product;
	}

	/// <summary>Determines whether any range or the sparse table covers the given code point.</summary>
	/// <param name="index">The code point.</param>
	/// <returns>
	/// 	<c>true</c> if the specified code point is covered; otherwise, <c>false</c>.
	/// </returns>
	internal bool HasValueFor(int index)
	{
		// A code point counts as covered when it falls inside a range, whether or not that cell
		// holds a value.
		foreach (RangeSection indexTable in this.indexTables)
			if (indexTable.SearchLocation.Covers(index))
				return true;
		return this.sparseGrid != null && this.sparseGrid.ContainsKey(index);
	}

	/// <summary>Walks the stored range tables.</summary>
	/// <returns>A dictionary sized for the indexed code points.</returns>
	internal Dictionary<int, IntSequence> LoadValues()
	{
		// The returned dictionary is only sized, never filled; the loop just reads past each
		// range's cells.
		Dictionary<int, IntSequence> dictionary = new Dictionary<int, IntSequence>(this.totalIndexedCodepoints);
		foreach (RangeSection indexTable in this.indexTables)
		{
			int count = indexTable.SearchLocation.Count;
			this.dictionary.Seek(indexTable.Start);
			if (this.perCodepoint)
				for (int i = 0; i < count; i++)
				{
					if (this.dictionary.ReadInt(1) == 0)
						this.dictionary.ReadInt(this.indexEncodedBytes);
					else this.dictionary.ReadInt(this.indexEncodedBytes);
				}
		}
		return dictionary;
	}

	/// <summary>Searches a codepoint for its value sequence.</summary>
	/// <param name="c">The codepoint.</param>
	/// <returns>An <see cref="IntSequence"/> containing all data for one codepoint; <c>null</c> if the codepoint has no data.</returns>
	internal IntSequence FindValue(int c)
	{
		IntSequence result2 = new IntSequence(0);
		foreach (RangeSection indexTable in this.indexTables)
		{
			if (indexTable.SearchLocation.Covers(c))
			{
				int num = c - indexTable.SearchLocation.Start;
				// A cell takes indexEncodedBytes bytes, plus one compression-code byte when
				// perCodepoint is set. For example, with 3-byte offsets, cell 5 starts 5 x 4 = 20
				// bytes past the range start.
				this.dictionary.Seek(indexTable.Start, (this.perCodepoint ? 1 + this.indexEncodedBytes : this.indexEncodedBytes) * num);
				IntSequence result = null;
				if (this.perCodepoint)
				{
					TypeCodes.CompressionCode code;
					// A non-zero code means the cell points at a compressed sequence; a sequence
					// with no positive value counts as absent.
					if ((code = this.dictionary.ReadCompressionCode()) != 0)
					{
						this.dictionary.Seek(this.dictionary.ReadInt(this.indexEncodedBytes));
						result = new IntSequence(this.dictionary, code);
						if (!IntSequence.HasPositiveValue(result))
							result = null;
						return result;
					}
				}
				// Without a compression code the cell holds the value itself, and zero means no
				// value.
				num = this.dictionary.ReadInt(this.indexEncodedBytes);
				if (num > 0)
					result = new IntSequence(num);
				return result;
			}
		}
		// Code points outside every range are looked up in the sparse table.
		if (this.sparseGrid != null && this.sparseGrid.TryGetValue(c, out result2))
			return result2;
		return null;
	}

	/// <summary>Adds a value for the specified codepoint.</summary>
	/// <param name="c">The codepoint.</param>
	/// <param name="value">An integer data value.</param>
	internal void SetValue(int c, int value)
	{
		if (value > this.largestValue)
			this.largestValue = value;
		foreach (RangeSection indexTable in this.indexTables)
		{
			if (indexTable.SearchLocation.Covers(c))
			{
				if (c < indexTable.Cmin)
					indexTable.Cmin = c;
				if (c > indexTable.Cmax)
					indexTable.Cmax = c;
				int cell = c - indexTable.SearchLocation.Start;
				IntSequence sequence = indexTable.Layers[cell];
				if (sequence == null)
				{
					indexTable.Layers[cell] = new IntSequence(value);
					this.totalIndexedCodepoints++;
					// Only the first value for a code point raises the counts; further values
					// extend its sequence.
					indexTable.PopulatedCodepointCount++;
				}
				else
				{
					sequence.Append(value);
					// A second value for one code point makes every cell switch to the
					// pointer-plus-code layout.
					this.perCodepoint = true;
				}
				return;
			}
		}
		if (this.sparseGrid == null)
			this.sparseGrid = new Dictionary<int, IntSequence>(17);
		this.DoSparseGridInsert(c, value);
	}

	private void DoSparseGridInsert(int c, int value)
	{
		IntSequence sequence;
		if (this.sparseGrid.TryGetValue(c, out sequence))
		{
			sequence.Append(value);
			return;
		}
		this.sparseGrid[c] = new IntSequence(value);
		this.totalIndexedCodepoints++;
	}

	/// <summary>Writes all tables to the underlying stream.</summary>
	public void Save()
	{
		// The offset width is taken from the current stream length or the largest value, whichever
		// is more, so every written offset and value fits in that many bytes. Cells that point at
		// sequences written below, past that length, take four bytes.
		this.indexEncodedBytes = this.perCodepoint ? 4 : BinaryStream.GetByteWidth(Math.Max(this.dictionary.GetLength(), this.largestValue));
		List<RangeSection> list = new List<RangeSection>();
		for (int i = 0; i < this.indexTables.Length; i++)
		{
			RangeSection indexTable = this.indexTables[i];
			if (indexTable.Cmin != int.MaxValue)
			{
				int first = indexTable.Cmin - indexTable.SearchLocation.Start;
				int end = indexTable.Cmax + 1 - indexTable.SearchLocation.Start;
				// A range whose used span is more than 64 times its populated count is moved to
				// the sparse block. For example, a span of 1000 with 10 values gives 1000 >> 6 =
				// 15, which is more than 10.
				if ((end - first) >> 6 > indexTable.PopulatedCodepointCount)
				{
					list.Add(indexTable);
					continue;
				}
				IntSequence[] grid = indexTable.Layers;
				if (this.perCodepoint)
				{
					// Sequences are written first and their cells replaced by their stream
					// positions, so the table written next can point at them.
					for (int j = first; j < end; j++)
					{
						IntSequence sequence = grid[j];
						if (sequence != null && sequence.HasNext())
						{
							int position = this.dictionary.GetPosition();
							sequence.WriteCompressed(this.dictionary, false);
							grid[j] = new IntSequence(position, sequence);
						}
					}
				}
				// Only the span from Cmin to Cmax is written, so a reader must use the same span
				// to compute cell positions.
				indexTable.Start = this.dictionary.GetPosition();
				for (int k = first; k < end; k++)
				{
					IntSequence sequence = grid[k];
					if (this.perCodepoint)
					{
						this.dictionary.WriteCompressionCode(sequence != null && sequence.HasNext() ? sequence.GetNext().GetCompressionCode() : 0);
					}
					this.dictionary.WriteInt((sequence != null) ? sequence.GetValue() : 0, this.indexEncodedBytes);
				}
			}
		}
		if (this.sparseGrid != null || list.Count > 0)
		{
			this.offset = this.dictionary.GetPosition();
			using (MemoryStream memoryStream = new MemoryStream())
			{
				using (BinaryStream entryStream = new BinaryStream(memoryStream))
				{
					// The count written first has to match the entries that follow: the sparse
					// entries plus every populated cell of the moved ranges.
					int count = (this.sparseGrid != null) ? this.sparseGrid.Count : 0;
					foreach (RangeSection indexTable2 in list)
					{
						count += indexTable2.PopulatedCodepointCount;
					}
					entryStream.WritePackedInt(count);
					if (this.sparseGrid != null)
					{
						foreach (KeyValuePair<int, IntSequence> keyValuePair in this.sparseGrid)
						{
							entryStream.WritePackedInt(keyValuePair.Key);
							keyValuePair.Value.WriteTo(entryStream);
						}
					}
					foreach (RangeSection indexTable3 in list)
					{
						int first = indexTable3.Cmin - indexTable3.SearchLocation.Start;
						int end = indexTable3.Cmax + 1 - indexTable3.SearchLocation.Start;
						IntSequence[] grid2 = indexTable3.Layers;
						for (int l = first; l < end; l++)
						{
							if (grid2[l] != null)
							{
								// Cells from moved ranges are stored under their absolute code
								// point, the same keys the sparse table uses.
								entryStream.WritePackedInt(l + indexTable3.SearchLocation.Start);
								grid2[l].WriteTo(entryStream);
							}
						}
					}
					this.dictionary.WriteCompressed(memoryStream.ToArray(), Dict.CompressionAlgorithm.Zlib);
				}
			}
		}
	}

	void IAttributeWritable.WriteAttributes(IList<AttributeEntry> data)
	{
		RecordWriter record = new RecordWriter();
		AttributeReader.AddValue(record, 1, this.indexEncodedBytes);
		if (this.perCodepoint)
			AttributeReader.AddValue(record, 3, true);
		if (this.offset != 0)
			AttributeReader.AddValue(record, 2, this.offset);
		AttributeReader.AddValue(record, 4, this.totalIndexedCodepoints);
		foreach (RangeSection indexTable in this.indexTables)
		{
			// Ranges that were never written, whether empty or moved to the sparse block, keep
			// Start at zero and are left out.
			if (indexTable.Start != 0)
				AttributeReader.AddValue(record, 6, indexTable);
		}
		CollectionHelper.AddRange<AttributeEntry>(data, record);
	}
}
