using System.Collections.Generic;

internal sealed partial class SparseValueTable
{
	/// <summary>Represents a single index table for a single range of code points.</summary>
	private sealed partial class RangeSection : IAttributeWritable
	{
		private IntSequence[] layers;

		private int first;

		private int last;

		private int filledCells;

		private int offset;

		/// <summary>Initializes a new instance of the <see cref="RangeSection"/> class.</summary>
		/// <param name="range">The covered range.</param>
		/// <param name="initializeLayers">Whether to allocate the cells.</param>
		internal RangeSection(IndexRange range, bool initializeLayers)
		{
			SearchLocation = range;
			if (initializeLayers)
				Layers = new IntSequence[range.Count];
			// Cmin starts at int.MaxValue so the first value stored lowers it, and Save treats a
			// section still at that value as empty.
			Cmin = int.MaxValue;
		}

		/// <summary>Initializes a new instance of the <see cref="RangeSection"/> class.</summary>
		/// <param name="data">The data.</param>
		internal RangeSection(IList<AttributeEntry> data)
		{
			SearchLocation = new IndexRange(data);
			// Only the start offset is read back here; the cells are not loaded, so Layers stays
			// unset in sections built this way.
			Start = AttributeReader.GetValue<int>(data, 16);
			Cmin = int.MaxValue;
		}
	}
}
