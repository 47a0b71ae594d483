using System;
using System.Collections.Generic;

/// <summary>
/// Variant relations of the bundled data: for each kind (traditional forms, simplified forms,
/// semantic variants) the characters that have some, with their variants.
/// </summary>
public class GlyphMetrics
{
	private static readonly CharacterVariant[] kinds = { CharacterVariant.Traditional, CharacterVariant.Simplified, CharacterVariant.Semantic };
	private readonly Dictionary<int, int[]>[] relations = { new Dictionary<int, int[]>(), new Dictionary<int, int[]>(), new Dictionary<int, int[]>() };

	public bool HasTraditional(int code) { return relations[0].ContainsKey(code); }
	public int[] GetTraditional(int code) { return Get(0, code); }
	public bool HasSimplified(int code) { return relations[1].ContainsKey(code); }
	public int[] GetSimplified(int code) { return Get(1, code); }
	public int[] GetSemanticVariants(int code) { return Get(2, code); }

	private int[] Get(int kind, int code)
	{
		int[] variants;
		relations[kind].TryGetValue(code, out variants);
		return variants;
	}

	public bool HasVariant(int code, CharacterVariant v)
	{
		for (int k = 0; k < kinds.Length; k++)
		{
			if ((v & kinds[k]) != 0 && relations[k].ContainsKey(code))
				return true;
		}
		return false;
	}

	/// <summary>
	/// The variants of every kind in v, each once; null when there are none.
	/// </summary>
	public ICollection<int> GetVariants(int code, CharacterVariant v)
	{
		List<int> candidates = null;
		for (int k = 0; k < kinds.Length; k++)
		{
			int[] variants;
			if ((v & kinds[k]) == 0 || !relations[k].TryGetValue(code, out variants))
				continue;
			if (candidates == null)
				candidates = new List<int>();
			foreach (int variant in variants)
			{
				if (!candidates.Contains(variant))
					candidates.Add(variant);
			}
		}
		return candidates;
	}

	public bool IsVariant(int code, int variant)
	{
		ICollection<int> candidates = GetVariants(code, CharacterVariant.All);
		return candidates != null && candidates.Contains(variant);
	}

	/// <summary>
	/// Layout, for each kind in order: a character count, then for each character its code, a
	/// variant count and the variants' codes.
	/// </summary>
	public void Read(BinaryStream reader)
	{
		for (int k = 0; k < kinds.Length; k++)
		{
			for (int count = reader.ReadInt(2), i = 0; i < count; i++)
			{
				int code = reader.ReadInt(3);
				int[] variants = new int[reader.ReadInt(1)];
				for (int j = 0; j < variants.Length; j++)
					variants[j] = reader.ReadInt(3);
				relations[k][code] = variants;
			}
		}
	}
}
