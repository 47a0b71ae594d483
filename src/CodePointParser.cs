using System;
using System.Collections.Generic;

public static class CodePointParser
{
	// Every character of the text, surrogate pairs joined.
	public static ParsedCodePoints Parse(string text)
	{
		List<int> codes = new List<int>();
		for (int i = 0; i < text.Length; i += char.IsSurrogatePair(text, i) ? 2 : 1)
			codes.Add(char.ConvertToUtf32(text, i));
		return new ParsedCodePoints(codes.ToArray());
	}
	public static IEnumerable<int> GetCodePoints(string text) { throw new NotImplementedException(); }
	public static bool IsSingleCodePoint(string text) { throw new NotImplementedException(); }
	public static bool IsValidCodePoint(int cp) { throw new NotImplementedException(); }
	public static int[] ToCodePoints(string text) { throw new NotImplementedException(); }
	public static int[] ToUTF32Array(string text) { throw new NotImplementedException(); }
	public static string FromUTF32Array(int[] codes) { throw new NotImplementedException(); }
	public static int[] hzv(string text) { throw new NotImplementedException(); }
	public static int dwr(string text) { throw new NotImplementedException(); }
}
