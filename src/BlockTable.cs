using System;
using System.Collections.Generic;

/// <summary>
/// The characters of one radical, grouped by their residual stroke count.
/// </summary>
public class BlockTable
{
	private readonly Dictionary<int, List<int>> groups = new Dictionary<int, List<int>>();
	private int count;

	/// <summary>
	/// Null when no character of the radical has that residual stroke count.
	/// </summary>
	public int[] GetCharacters(int strokes)
	{
		List<int> characters;
		return groups.TryGetValue(strokes, out characters) ? characters.ToArray() : null;
	}

	public int GetCharacterCount() { return count; }

	public void Add(int strokes, int character)
	{
		List<int> characters;
		if (!groups.TryGetValue(strokes, out characters))
			groups.Add(strokes, characters = new List<int>());
		characters.Add(character);
		count++;
	}
}
