using System;

public static class LinkBuilder
{
	public static string NormalizeDirectory(string path) { throw new NotImplementedException(); }
	public static string Combine(string a, string b) { return System.IO.Path.Combine(a, b); }
	public static string GetTitle(string keyword) { throw new NotImplementedException(); }
	public static string GetText(string keyword) { throw new NotImplementedException(); }
	public static byte[] ReadFile(string path) { throw new NotImplementedException(); }
}
