using System;
using System.Collections.Generic;
using System.IO;

public class ContextCollection : List<AppContext>
{
	public void AddFile(string path)
	{
		// The full path makes relative and absolute forms of one file compare equal, and the
		// comparison below ignores case.
		string fullPath = Path.GetFullPath(path);
		foreach (AppContext context in this)
		{
			if (string.Equals(context.GetFile().GetFilePath(), fullPath, StringComparison.OrdinalIgnoreCase))
				return;
		}
		// The file is opened only when no loaded context already has this path, so adding the same
		// file twice does nothing.
		this.Add(new AppContext(DictionaryFile.OpenRead(fullPath)));
	}

	public void AddFolder(string folder, bool recursive, IList<DataFormatException> errors)
	{
		// Matches every file with the default dictionary file's extension.
		string pattern = "*" + Path.GetExtension(DictionaryFile.DefaultFilePath);
		foreach (string path in Directory.GetFiles(folder, pattern, recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
		{
			// Format, IO and access errors are collected so that one bad file does not stop the
			// scan. Any other exception propagates.
			try
			{
				this.AddFile(path);
			}
			catch (DataFormatException ex)
			{
				errors.Add(ex);
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
			{
				// Wrapped so the caller gets the failing path with each error.
				errors.Add(new DataFormatException(ex.Message, path));
			}
		}
	}

	public void RemoveContext(AppContext context)
	{
		// The file is disposed only if the context was in this list, so a context that is not held
		// is left open.
		if (this.Remove(context))
			context.GetFile().Dispose();
	}

	public int GetLoadedCount() { return this.Count; }
}
