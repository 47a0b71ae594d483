using System;
using System.Collections.Generic;

public static class CodePointParser
{
	public static ParsedCodePoints Parse(string text) { throw new NotImplementedException(); }
	public static IEnumerable<int> GetCodePoints(string text) { throw new NotImplementedException(); }
	public static bool IsSingleCodePoint(string text) { throw new NotImplementedException(); }
	public static bool IsValidCodePoint(int cp) { throw new NotImplementedException(); }
	public static int[] ToCodePoints(string text) { throw new NotImplementedException(); }
	public static int[] ToUTF32Array(string text) { throw new NotImplementedException(); }
	public static string FromUTF32Array(int[] codes) { throw new NotImplementedException(); }
	public static int[] hzv(string text) { throw new NotImplementedException(); }
	public static int dwr(string text) { throw new NotImplementedException(); }
}
