using System;
using System.Collections.Generic;

public sealed partial class ListViewSortState
{
	public void Sort(IComparer<ListItem> comparer) { throw new NotImplementedException(); }
}
