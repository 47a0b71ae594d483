using System;
using System.Collections.Generic;
using System.IO;

internal sealed partial class SparseValueTable
{
	private RecordWriter attributes;
	private int largestValue;

	/// <summary>
	/// Every spelling of the code points with each one kept or replaced by a variant that this
	/// table covers, as CountCombinations counts them.
	/// </summary>
	internal string[] FindWords(int[] codePoints)
	{
		List<string> words = new List<string>();
		words.Add(string.Empty);
		foreach (int codePoint in codePoints)
		{
			List<int> options = new List<int>();
			options.Add(codePoint);
			ICollection<int> candidates = ResourceData.GetCandidates(codePoint, CharacterVariant.AllVariants);
			if (candidates != null)
				foreach (int candidate in candidates)
					if (candidate != codePoint && this.HasValueFor(candidate))
						options.Add(candidate);
			List<string> longer = new List<string>(words.Count * options.Count);
			foreach (string word in words)
				foreach (int option in options)
					longer.Add(word + char.ConvertFromUtf32(option));
			words = longer;
		}
		return words.ToArray();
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

		/// <summary>
		/// Stores the written Cmin..Cmax span as the range, so a loaded table counts cells from Cmin.
		/// </summary>
		void IAttributeWritable.WriteAttributes(IList<AttributeEntry> attributes)
		{
			((IAttributeWritable)SearchLocation.WithRange(Cmin, Cmax - Cmin + 1)).WriteAttributes(attributes);
			attributes.Add(new AttributeEntry(16, Start));
		}
	}
}
