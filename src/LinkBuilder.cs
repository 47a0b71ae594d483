/*
 * Path helpers for normalizing directories, combining paths, and taking titles from file names. It
 * also reads a file's bytes either from disk or from an entry inside an archive.
 */
using System;
using System.IO;

public static class LinkBuilder
{
	public static string NormalizeDirectory(string path)
	{
		// Adds a trailing separator only when it is missing, so a path that already ends in one is
		// returned unchanged.
		return path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? path : path + Path.DirectorySeparatorChar;
	}

	public static string Combine(string a, string b) { return Path.Combine(a, b); }
	public static string GetTitle(string keyword) { return Path.GetFileNameWithoutExtension(keyword); }
	/// <summary>
	/// Returns the same result as GetTitle.
	/// </summary>
	public static string GetText(string keyword) { return GetTitle(keyword); }
	/// <summary>Reads a file, or an archive entry named by the archive path, the separator and the entry name.</summary>
	public static byte[] ReadFile(string path)
	{
		string extension = StringResolver.ResolveString(1755067399);
		// Searches for the archive extension followed by the separator, ignoring case. With no
		// match, the whole path is read as a plain file.
		int at = path.IndexOf(extension + StringResolver.ResolveString(1755073840), StringComparison.OrdinalIgnoreCase);
		if (at == -1)
			return File.ReadAllBytes(path);
		using (ArchiveReader archive = new ArchiveReader(path.Substring(0, at + extension.Length), System.Text.Encoding.Default))
		{
			// The entry name is everything after the extension and the separator. A missing entry
			// raises FileNotFoundException with the full path.
			ArchiveEntry entry = archive.FindEntry(path.Substring(at + extension.Length + StringResolver.ResolveString(1755073840).Length));
			if (entry == null)
				throw new FileNotFoundException(path);
			using (ArchiveEntryStream stream = entry.OpenRead())
				return stream.ToArray();
		}
	}
}
