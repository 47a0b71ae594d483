using System;
using System.Collections.Generic;
using Dict;

public static class BlockCatalog
{
	// One range per UnihanBlock after NoneCjk, in the enum's order.
	private static readonly IndexRange[] blocks =
	{
		new IndexRange("CJK Unified Ideographs", 0x4E00, 0x5200),
		new IndexRange("CJK Unified Ideographs Extension A", 0x3400, 0x19C0),
		new IndexRange("CJK Unified Ideographs Extension B", 0x20000, 0xA6E0),
		new IndexRange("CJK Unified Ideographs Extension C", 0x2A700, 0x1040),
		new IndexRange("CJK Unified Ideographs Extension D", 0x2B740, 0xE0),
		new IndexRange("CJK Unified Ideographs Extension E", 0x2B820, 0x1690),
		new IndexRange("CJK Unified Ideographs Extension F", 0x2CEB0, 0x1D40),
		new IndexRange("CJK Unified Ideographs Extension G", 0x30000, 0x1350),
		new IndexRange("CJK Compatibility Ideographs", 0xF900, 0x200),
		new IndexRange("CJK Compatibility Ideographs Supplement", 0x2F800, 0x220),
	};
	private static readonly string[] names = Array.ConvertAll(blocks, block => block.Name);
	private static readonly IndexRange privateUse = new IndexRange("Private Use Area", 0xE000, 0x1900);

	public static UnihanBlock GetBlock(int codePoint)
	{
		for (int i = 0; i < blocks.Length; i++)
		{
			if (blocks[i].Covers(codePoint))
			{
				return (UnihanBlock)(i + 1);
			}
		}
		return UnihanBlock.NoneCjk;
	}
	public static UnihanBlock GetBlock(string name) { return (UnihanBlock)(Array.IndexOf(names, name) + 1); }
	public static UnihanBlock ParseBlock(string name) { return GetBlock(name); }
	public static UnihanBlock GetBlockOf(int codePoint) { return GetBlock(codePoint); }
	public static UnihanBlock GetUnihanBlock(int codePoint) { return GetBlock(codePoint); }
	public static UnihanBlock FindBlock(int codePoint) { return GetBlock(codePoint); }
	public static int GetBlockIndex(int codePoint) { throw new NotImplementedException(); }
	public static int gfk(int codePoint) { throw new NotImplementedException(); }
	public static string GetBlockName(UnihanBlock block) { return block == UnihanBlock.NoneCjk ? "Non-CJK" : names[(int)block - 1]; }
	public static string[] GetBlockNames() { return (string[])names.Clone(); }
	public static string[] GetNames() { return GetBlockNames(); }
	public static string GetHexText(int codePoint) { throw new NotImplementedException(); }
	public static ICollection<IndexRange> GetRanges() { throw new NotImplementedException(); }
	public static ICollection<IndexRange> GetBlocks() { throw new NotImplementedException(); }
	public static IList<IndexRange> Entries { get { return blocks; } }
	public static IndexRange Excluded { get { return privateUse; } }
}
