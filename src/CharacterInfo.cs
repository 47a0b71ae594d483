using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// One of the 214 Kangxi radicals, numbered from 1. The radical tables are indexed by that number,
/// so there is one table more than radicals and table 0 stays empty.
/// </summary>
public class CharacterInfo
{
	/// <summary>
	/// The number of the first radical with 1, 2, ... 17 strokes.
	/// </summary>
	private static readonly int[] strokeStarts = { 1, 7, 30, 61, 95, 118, 147, 167, 176, 187, 195, 201, 205, 209, 211, 212, 214 };
	private static List<CharacterInfo> all;
	private readonly int number;
	private readonly int strokes;

	private CharacterInfo(int number, int strokes)
	{
		this.number = number;
		this.strokes = strokes;
	}

	public static IList<CharacterInfo> GetAll()
	{
		if (all == null)
		{
			all = new List<CharacterInfo>(214);
			for (int number = 1, strokes = 0; number <= 214; number++)
			{
				while (strokes < strokeStarts.Length && strokeStarts[strokes] <= number)
					strokes++;
				all.Add(new CharacterInfo(number, strokes));
			}
		}
		return all;
	}

	public static CharacterInfo FromNumber(int number) { return GetAll()[number - 1]; }

	public static int GetTableCount() { return GetAll().Count + 1; }

	public int GetNumber() { return number; }

	/// <summary>
	/// The radical's own stroke count.
	/// </summary>
	public object GetSortKey() { return strokes; }

	/// <summary>
	/// The unified ideograph of the radical: the compatibility form in the Kangxi Radicals block
	/// (U+2F00 for radical 1) normalizes to it.
	/// </summary>
	public string GetCharacters()
	{
		return ((char)(0x2F00 + number - 1)).ToString().Normalize(NormalizationForm.FormKC);
	}

	public string GetName() { return StringResolver.ResolveString(1755084316) + number; }
}
