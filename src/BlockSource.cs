using System;
using System.Collections.Generic;

public sealed class BlockSource
{
	public ContextCollection GetContexts() { throw new NotImplementedException(); }
	public IEnumerable<AppContext> AllInfo() { throw new NotImplementedException(); }
	public GlyphSource GetSettings() { throw new NotImplementedException(); }
	public GlyphSource GetGlyphSource() { throw new NotImplementedException(); }
	public GlyphSource GetDisplaySettings() { throw new NotImplementedException(); }
	internal ConfigurationSet GetOptions() { throw new NotImplementedException(); }
	internal ConfigurationSet AppPrefs() { throw new NotImplementedException(); }
	public SearchSettings GetSearchOptions() { throw new NotImplementedException(); }
	public SourceStatus GetStatus() { throw new NotImplementedException(); }
	public IEnumerable<string> GetFolders() { throw new NotImplementedException(); }
}
