using System;
using System.Collections.Generic;
using System.IO;

internal sealed partial class SparseValueTable
{
	private RecordWriter attributes;

	internal string[] FindWords(int[] codePoints)
	{
		throw new NotImplementedException();
	}

	internal void WriteSubset(StreamWriter writer, int[] groups)
	{
		throw new NotImplementedException();
	}

	private sealed partial class RangeSection
	{
		internal IndexRange SearchLocation { get; set; }

		internal IntSequence[] Layers { get { return layers; } set { layers = value; } }

		internal int Cmin { get { return first; } set { first = value; } }

		internal int Cmax { get { return last; } set { last = value; } }

		internal int Start { get { return offset; } set { offset = value; } }

		internal int PopulatedCodepointCount { get { return filledCells; } set { filledCells = value; } }

		void IAttributeWritable.WriteAttributes(IList<AttributeEntry> attributes)
		{
			throw new NotImplementedException();
		}
	}
}
