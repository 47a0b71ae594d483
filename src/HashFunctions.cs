using System;

internal static class HashFunctions
{
	public static int FNV1Hash32(string s) { throw new NotImplementedException(); }
	public static int FNV1GetPrime(int n) { throw new NotImplementedException(); }
	public static string Compute(string s) { return FNV1Hash32(s).ToString("x8", System.Globalization.CultureInfo.InvariantCulture); }
}
