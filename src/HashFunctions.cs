using System;

internal static class HashFunctions
{
	/// <summary>
	/// 32-bit FNV-1 over the UTF-16 code units, with the sign bit cleared so it can index buckets.
	/// </summary>
	public static int FNV1Hash32(string s)
	{
		uint hash = 2166136261;
		foreach (char c in s)
		{
			hash *= 16777619;
			hash ^= c;
		}
		return (int)(hash & 0x7FFFFFFF);
	}

	/// <summary>
	/// The smallest prime not below n.
	/// </summary>
	public static int FNV1GetPrime(int n)
	{
		for (int p = Math.Max(n, 2); ; p++)
		{
			bool prime = true;
			for (int d = 2; d * d <= p; d++)
				if (p % d == 0)
				{
					prime = false;
					break;
				}
			if (prime)
				return p;
		}
	}

	public static string Compute(string s) { return FNV1Hash32(s).ToString("x8", System.Globalization.CultureInfo.InvariantCulture); }
}
