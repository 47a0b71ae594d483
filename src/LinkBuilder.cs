using System;
using System.IO;

public static class LinkBuilder
{
	public static string NormalizeDirectory(string path)
	{
		return path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? path : path + Path.DirectorySeparatorChar;
	}

	public static string Combine(string a, string b) { return System.IO.Path.Combine(a, b); }
	public static string GetTitle(string keyword) { return System.IO.Path.GetFileNameWithoutExtension(keyword); }
	public static string GetText(string keyword) { return GetTitle(keyword); }
	public static byte[] ReadFile(string path) { throw new NotImplementedException(); }
}
