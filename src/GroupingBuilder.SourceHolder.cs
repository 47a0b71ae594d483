using System;
using System.Collections;

internal sealed partial class GroupingBuilder
{
	private sealed partial class SourceHolder
	{
		private Hashtable indexes;

		// The index of the item among the source's objects (the order the reverse map is written in).
		public int IndexOf(object item)
		{
			if (indexes == null)
			{
				indexes = new Hashtable();
				int index = 0;
				foreach (object current in ((ItemListView)source).GetObjects())
				{
					if (!indexes.ContainsKey(current))
					{
						indexes[current] = index;
					}
					index++;
				}
			}
			return (int)indexes[item];
		}
	}
}
