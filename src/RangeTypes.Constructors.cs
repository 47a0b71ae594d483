/*
 * Constructors for the three flag-range stores. Each one either allocates zeroed storage for a
 * count of IDs starting at start, or copies a byte array and seeds the non-zero count from it. The
 * constructors taking an IndexRange keep its name, start and count but start out empty. Bits pack
 * eight IDs per byte, the byte store uses one byte per ID and the short store two.
 */
using System.Collections;

internal static partial class RangeTypes
{
	private sealed partial class BitFlagRange : IndexRange, IValueStorage<bool>
	{
		#region Public Constructors (4) 

		public BitFlagRange(string name, int start, int count)
			: base(name, start, count)
		{
			_bits = new BitArray(count);
		}

		/// <summary>
		/// Eight IDs per byte: a 2-byte array gives 16 flags, and the starting count is the total
		/// of its set bits.
		/// </summary>
		public BitFlagRange(string name, int start, byte[] data)
			: base(name, start, data.Length << 3)
		{
			_bits = new BitArray(data);

			foreach (var value in data)
			{
				// A zero byte adds nothing, so the table lookup is skipped for it.
				if (value == 0)
				{
					continue;
				}

				// The table gives the set-bit count of one byte.
				SetNonZeroCount(GetNonZeroCount() + _bitCounts[value]);
			}
		}

		public BitFlagRange(IndexRange range)
			: this(range.Name, range.Start, range.Count)
		{
		}

		/// <summary>
		/// Fills the shared set-bit table once, before any instance can read it.
		/// </summary>
		static BitFlagRange()
		{
			_bitCounts = CreateBitCountTable();
		}

		#endregion Public Constructors 
	}

	private sealed partial class ByteFlagRange : IndexRange, IValueStorage<byte>
	{
		#region Public Constructors (3) 

		public ByteFlagRange(string name, int start, int count)
			: base(name, start, count)
		{
			_values = new byte[count];
		}

		public ByteFlagRange(string name, int start, byte[] data)
			: base(name, start, data.Length)
		{
			_values = new byte[Count];
			for (int i = Count - 1; i >= 0; i--)
			{
				_values[i] = data[i];
				// Each non-zero byte counts as one ID, whatever its value.
				if (data[i] > 0)
				{
					SetNonZeroCount(GetNonZeroCount() + 1);
				}
			}
		}

		public ByteFlagRange(IndexRange range)
			: this(range.Name, range.Start, range.Count)
		{
		}

		#endregion Public Constructors 
	}

	private sealed partial class ShortFlagRange : IndexRange, IValueStorage<short>
	{
		#region Public Constructors (3) 

		public ShortFlagRange(string name, int start, int count)
			: base(name, start, count)
		{
			_values = new byte[count << 1];
		}

		public ShortFlagRange(string name, int start, byte[] data)
			: base(name, start, data.Length >> 1)
		{
			_values = new byte[Count << 1];
			// Two bytes back each ID; an ID counts toward the non-zero total when either is set.
			for (int i = Count - 1; i >= 0; i--)
			{
				_values[i << 1] = data[i << 1];
				_values[(i << 1) + 1] = data[(i << 1) + 1];
				if (data[i << 1] > 0 || data[(i << 1) + 1] > 0)
				{
					SetNonZeroCount(GetNonZeroCount() + 1);
				}
			}
		}

		public ShortFlagRange(IndexRange range)
			: this(range.Name, range.Start, range.Count)
		{
		}

		#endregion Public Constructors 
	}
}
