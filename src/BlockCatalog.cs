using System;
using System.Collections.Generic;
using Dict;

public static class BlockCatalog
{
	public static UnihanBlock GetBlock(int codePoint) { throw new NotImplementedException(); }
	public static UnihanBlock GetBlock(string name) { throw new NotImplementedException(); }
	public static UnihanBlock ParseBlock(string name) { throw new NotImplementedException(); }
	public static UnihanBlock GetBlockOf(int codePoint) { throw new NotImplementedException(); }
	public static UnihanBlock GetUnihanBlock(int codePoint) { throw new NotImplementedException(); }
	public static UnihanBlock FindBlock(int codePoint) { throw new NotImplementedException(); }
	public static int GetBlockIndex(int codePoint) { throw new NotImplementedException(); }
	public static int gfk(int codePoint) { throw new NotImplementedException(); }
	public static string GetBlockName(UnihanBlock block) { throw new NotImplementedException(); }
	public static string[] GetBlockNames() { throw new NotImplementedException(); }
	public static string[] GetNames() { throw new NotImplementedException(); }
	public static string GetHexText(int codePoint) { throw new NotImplementedException(); }
	public static ICollection<IndexRange> GetRanges() { throw new NotImplementedException(); }
	public static ICollection<IndexRange> GetBlocks() { throw new NotImplementedException(); }
	public static IList<IndexRange> Entries { get { throw new NotImplementedException(); } }
	public static IndexRange Excluded { get { throw new NotImplementedException(); } }
}
