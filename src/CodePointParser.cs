/*
 * Converts between strings and arrays of UTF-32 code points, and tests strings and values for
 * single or valid code points.
 */
using System;
using System.Collections.Generic;

public static class CodePointParser
{
	public static ParsedCodePoints Parse(string text)
	{
		return new ParsedCodePoints(ToUTF32Array(text));
	}

	public static bool IsSingleCodePoint(string text)
	{
		// True for one UTF-16 unit, or for exactly two units that form a surrogate pair; U+20000,
		// for example, takes two chars.
		return text.Length == 1 || text.Length == 2 && char.IsSurrogatePair(text, 0);
	}

	public static bool IsValidCodePoint(int cp)
	{
		return cp >= 0 && cp <= 0x10FFFF;
	}

	/// <summary>
	/// Surrogate pairs become one code point; a lone surrogate is kept as its own value.
	/// </summary>
	public static int[] ToUTF32Array(string text)
	{
		List<int> codes = new List<int>(text.Length);
		for (int i = 0; i < text.Length; i++)
		{
			if (char.IsSurrogatePair(text, i))
			{
				codes.Add(char.ConvertToUtf32(text, i));
				// Skips the low surrogate, which ConvertToUtf32 has already used.
				i++;
			}
			else
				codes.Add(text[i]);
		}
		return codes.ToArray();
	}

	public static string FromUTF32Array(int[] codes)
	{
		System.Text.StringBuilder text = new System.Text.StringBuilder(codes.Length);
		foreach (int code in codes)
			text.Append(char.ConvertFromUtf32(code));
		return text.ToString();
	}
}
