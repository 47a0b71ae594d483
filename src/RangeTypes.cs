using System;
using System.Collections;
using System.Collections.Generic;

internal static partial class RangeTypes
{
	public static IValueStorage<T> Create<T>(string name, int start, byte[] data)
	{
		throw new NotImplementedException();
	}

	public static IValueStorage<T>[] FromBlocks<T>(ICollection<IndexRange> blocks)
	{
		throw new NotImplementedException();
	}

	private sealed partial class BitFlagRange
	{
		private BitArray _bits;
		private static int[] _bitCounts;
		private int nonZeroCount;

		private static int[] CreateBitCountTable()
		{
			int[] table = new int[256];
			for (int i = 1; i < 256; i++)
			{
				table[i] = (i & 1) + table[i >> 1];
			}
			return table;
		}

		public int GetNonZeroCount() { return this.nonZeroCount; }

		public void SetNonZeroCount(int v) { this.nonZeroCount = v; }

		string IValueStorage<bool>.Name { get { return Name; } }

		int IValueStorage<bool>.Start { get { return Start; } }

		int IValueStorage<bool>.GetCount() { throw new NotImplementedException(); }

		byte[] IValueStorage<bool>.GetData(bool compact) { throw new NotImplementedException(); }
	}

	private sealed partial class ByteFlagRange
	{
		private byte[] _values;
		private int nonZeroCount;

		public int GetNonZeroCount() { return this.nonZeroCount; }

		public void SetNonZeroCount(int v) { this.nonZeroCount = v; }

		string IValueStorage<byte>.Name { get { return Name; } }

		int IValueStorage<byte>.Start { get { return Start; } }

		int IValueStorage<byte>.GetCount() { throw new NotImplementedException(); }

		byte[] IValueStorage<byte>.GetData(bool compact) { throw new NotImplementedException(); }
	}

	private sealed partial class ShortFlagRange
	{
		private byte[] _values;
		private int nonZeroCount;

		public int GetNonZeroCount() { return this.nonZeroCount; }

		public void SetNonZeroCount(int v) { this.nonZeroCount = v; }

		string IValueStorage<short>.Name { get { return Name; } }

		int IValueStorage<short>.Start { get { return Start; } }

		int IValueStorage<short>.GetCount() { throw new NotImplementedException(); }

		byte[] IValueStorage<short>.GetData(bool compact) { throw new NotImplementedException(); }
	}
}
