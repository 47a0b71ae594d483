/*
 * Builds and operates flag storages of three element types, each tracking how many of its IDs hold
 * a non-zero value. Create and FromBlocks choose the storage from T: bool picks the bit store,
 * byte the byte store, and any other T the two-byte store. Every Set keeps the running non-zero
 * count in step, and GetCount reports that count rather than the number of IDs. IDs are passed as
 * code points and turned into indexes by subtracting Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal static partial class RangeTypes
{
	public static IValueStorage<T> Create<T>(string name, int start, byte[] data)
	{
		if (typeof(T) == typeof(bool))
			return (IValueStorage<T>)(object)new BitFlagRange(name, start, data);
		if (typeof(T) == typeof(byte))
			return (IValueStorage<T>)(object)new ByteFlagRange(name, start, data);
		return (IValueStorage<T>)(object)new ShortFlagRange(name, start, data);
	}

	public static IValueStorage<T>[] FromBlocks<T>(ICollection<IndexRange> blocks)
	{
		// Sized to the block count; one empty storage is made per block, in the collection's
		// order.
		List<IValueStorage<T>> storages = new List<IValueStorage<T>>(blocks.Count);
		foreach (IndexRange block in blocks)
		{
			if (typeof(T) == typeof(bool))
				storages.Add((IValueStorage<T>)(object)new BitFlagRange(block));
			else if (typeof(T) == typeof(byte))
				storages.Add((IValueStorage<T>)(object)new ByteFlagRange(block));
			else
				storages.Add((IValueStorage<T>)(object)new ShortFlagRange(block));
		}
		return storages.ToArray();
	}

	private sealed partial class BitFlagRange
	{
		private BitArray _bits;
		private static int[] _bitCounts;
		private int nonZeroCount;

		/// <summary>
		/// Each entry reuses a smaller one: table[6] = (6 &amp; 1) + table[3] = 0 + 2 = 2.
		/// </summary>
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

		int IValueStorage<bool>.GetCount() { return GetNonZeroCount(); }

		byte[] IValueStorage<bool>.GetData(bool compact)
		{
			// The compact flag is not used; the byte count rounds up, so 10 bits give 2 bytes.
			byte[] data = new byte[(_bits.Length + 7) >> 3];
			_bits.CopyTo(data, 0);
			return data;
		}

		bool IValueStorage<bool>.Get(int codePoint) { return _bits[codePoint - Start]; }

		void IValueStorage<bool>.Set(int codePoint, bool value)
		{
			// Only a real flip moves the count, so setting a bit to its current value leaves the
			// count unchanged.
			if (_bits[codePoint - Start] != value)
				SetNonZeroCount(GetNonZeroCount() + (value ? 1 : -1));
			_bits[codePoint - Start] = value;
		}
	}

	private sealed partial class ByteFlagRange
	{
		private byte[] _values;
		private int nonZeroCount;

		public int GetNonZeroCount() { return this.nonZeroCount; }

		public void SetNonZeroCount(int v) { this.nonZeroCount = v; }

		string IValueStorage<byte>.Name { get { return Name; } }

		int IValueStorage<byte>.Start { get { return Start; } }

		int IValueStorage<byte>.GetCount() { return GetNonZeroCount(); }

		/// <summary>
		/// Returns the live array, so writes made through it do not update the non-zero count.
		/// </summary>
		byte[] IValueStorage<byte>.GetData(bool compact) { return _values; }

		byte IValueStorage<byte>.Get(int codePoint) { return _values[codePoint - Start]; }

		void IValueStorage<byte>.Set(int codePoint, byte value)
		{
			// Adds one if the new value is non-zero and takes one off if the old one was: 0→5
			// gives +1, 5→7 gives 0, 7→0 gives −1.
			SetNonZeroCount(GetNonZeroCount() + (value != 0 ? 1 : 0) - (_values[codePoint - Start] != 0 ? 1 : 0));
			_values[codePoint - Start] = value;
		}
	}

	private sealed partial class ShortFlagRange
	{
		private byte[] _values;
		private int nonZeroCount;

		public int GetNonZeroCount() { return this.nonZeroCount; }

		public void SetNonZeroCount(int v) { this.nonZeroCount = v; }

		string IValueStorage<short>.Name { get { return Name; } }

		int IValueStorage<short>.Start { get { return Start; } }

		int IValueStorage<short>.GetCount() { return GetNonZeroCount(); }

		byte[] IValueStorage<short>.GetData(bool compact) { return _values; }

		short IValueStorage<short>.Get(int codePoint)
		{
			// Little-endian pair: bytes 0x34 then 0x12 read back as 0x1234.
			int i = (codePoint - Start) << 1;
			return (short)(_values[i] | _values[i + 1] << 8);
		}

		void IValueStorage<short>.Set(int codePoint, short value)
		{
			int i = (codePoint - Start) << 1;
			SetNonZeroCount(GetNonZeroCount() + (value != 0 ? 1 : 0) - (_values[i] != 0 || _values[i + 1] != 0 ? 1 : 0));
			// Low byte first, then high byte, matching the order Get reads them.
			_values[i] = (byte)value;
			_values[i + 1] = (byte)(value >> 8);
		}
	}
}
