using System;
using System.Collections.Generic;

public class ContextCollection : List<AppContext>
{
	public void AddFile(string path) { throw new NotImplementedException(); }
	public void AddFolder(string folder, bool recursive, IList<DataFormatException> errors) { throw new NotImplementedException(); }
	public void RemoveContext(AppContext context) { throw new NotImplementedException(); }
	public int GetLoadedCount() { throw new NotImplementedException(); }
}
