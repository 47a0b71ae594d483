/*
 * Looks entries up across a block source's contexts, in the order GetContexts returns them.
 * Searches skip disabled contexts, but finding a group by name does not.
 */
using System.Collections.Generic;

public class TokenResolver
{
	private BlockSource blockSource;

	public TokenResolver(BlockSource blockSource)
	{
		this.blockSource = blockSource;
	}

	public IList<EntryItem> FindEntries(int codePoint)
	{
		List<EntryItem> items = new List<EntryItem>();
		foreach (AppContext context in this.blockSource.GetContexts())
		{
			if (!context.IsEnabled())
				continue;
			EntryItem item = context.GetFile().LookupEntry(codePoint);
			// A lookup that finds nothing still returns an item, so only items that carry data
			// entries are kept.
			if (item.GetDataEntries() != null)
				items.Add(item);
		}
		return items;
	}

	public IList<EntryItem> FindEntries(NamedToken token)
	{
		List<EntryItem> items = new List<EntryItem>();
		foreach (AppContext context in this.blockSource.GetContexts())
		{
			if (context.IsEnabled())
				context.GetFile().CollectStringEntries(token, items);
		}
		return items;
	}

	public AppContext GetHanziGroup(string name)
	{
		foreach (AppContext context in this.blockSource.GetContexts())
		{
			// The first context whose header name matches is returned, whether enabled or not; if
			// none matches, the result is null.
			if (context.GetFile().GetHeader().GetName() == name)
				return context;
		}
		return null;
	}
}
