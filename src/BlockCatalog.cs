/*
 * Maps code points to the CJK blocks in the ranges table. Lookups scan the table in order and take
 * the first block that covers the code point. A UnihanBlock value is the table position plus one,
 * so a code point or name outside every block gives the value 0. GetLinearIndex lays the blocks
 * end to end in the same order, and indexes built over GetRanges line up with it.
 */
using System;
using System.Collections.Generic;
using Dict;

/// <summary>
/// The CJK ideograph blocks of Unicode 15, in UnihanBlock order; the indexes are built over them.
/// </summary>
public static class BlockCatalog
{
	/// <summary>
	/// Each count is last minus first plus one; for Unified, 0x9FFF - 0x4E00 + 1 = 20992.
	/// </summary>
	private static readonly IndexRange[] ranges =
	{
		new IndexRange(UnihanBlock.Unified.ToString(), 0x4E00, 0x9FFF - 0x4E00 + 1),
		new IndexRange(UnihanBlock.ExtensionA.ToString(), 0x3400, 0x4DBF - 0x3400 + 1),
		new IndexRange(UnihanBlock.ExtensionB.ToString(), 0x20000, 0x2A6DF - 0x20000 + 1),
		new IndexRange(UnihanBlock.ExtensionC.ToString(), 0x2A700, 0x2B739 - 0x2A700 + 1),
		new IndexRange(UnihanBlock.ExtensionD.ToString(), 0x2B740, 0x2B81D - 0x2B740 + 1),
		new IndexRange(UnihanBlock.ExtensionE.ToString(), 0x2B820, 0x2CEA1 - 0x2B820 + 1),
		new IndexRange(UnihanBlock.ExtensionF.ToString(), 0x2CEB0, 0x2EBE0 - 0x2CEB0 + 1),
		new IndexRange(UnihanBlock.ExtensionG.ToString(), 0x30000, 0x3134A - 0x30000 + 1),
		new IndexRange(UnihanBlock.Compatibility.ToString(), 0xF900, 0xFAFF - 0xF900 + 1),
		new IndexRange(UnihanBlock.CompatibilitySupplement.ToString(), 0x2F800, 0x2FA1F - 0x2F800 + 1),
	};

	public static UnihanBlock GetBlock(int codePoint)
	{
		return (UnihanBlock)(GetBlockIndex(codePoint) + 1);
	}

	private static readonly string[] names = Array.ConvertAll(ranges, block => block.Name);
	/// <summary>
	/// Starts at 0xE000 with 0x1900 code points, ending at 0xF8FF. It is not in the ranges, so no
	/// block lookup returns it.
	/// </summary>
	private static readonly IndexRange privateUse = new IndexRange("Private Use Area", 0xE000, 0x1900);

	public static UnihanBlock GetBlock(string name) { return (UnihanBlock)(Array.IndexOf(names, name) + 1); }
	public static UnihanBlock ParseBlock(string name) { return GetBlock(name); }

	/// <summary>
	/// The position of the code point's block in GetRanges, or -1 outside every block.
	/// </summary>
	public static int GetBlockIndex(int codePoint)
	{
		for (int i = 0; i < ranges.Length; i++)
			if (ranges[i].Covers(codePoint))
				return i;
		return -1;
	}

	/// <summary>
	/// The code point's position when the blocks are laid end to end, or -1 outside them.
	/// </summary>
	public static int GetLinearIndex(int codePoint)
	{
		int offset = 0;
		foreach (IndexRange range in ranges)
		{
			// For example, 0x3400 is the first code point of ExtensionA, which follows Unified's
			// 20992 code points, so it gets 20992.
			if (range.Covers(codePoint))
				return offset + codePoint - range.Start;
			offset += range.Count;
		}
		return -1;
	}

	public static string GetBlockName(UnihanBlock block) { return block == UnihanBlock.NoneCjk ? "Non-CJK" : names[(int)block - 1]; }
	/// <summary>
	/// Returns a copy, so changing the array leaves the shared names as they are.
	/// </summary>
	public static string[] GetBlockNames() { return (string[])names.Clone(); }
	public static string[] GetNames() { return GetBlockNames(); }

	public static string GetHexText(int codePoint)
	{
		return codePoint.ToString("X4");
	}

	public static ICollection<IndexRange> GetRanges()
	{
		// Unlike GetBlockNames, this and Entries hand out the static array itself.
		return ranges;
	}

	public static IList<IndexRange> Entries { get { return ranges; } }
	public static IndexRange Excluded { get { return privateUse; } }
}
