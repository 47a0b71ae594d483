// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
// Orders groups by their header key; descending order reverses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

public class GroupHeaderComparer : IComparer<GroupDescriptor>
{
	readonly SortOrder order;

	public GroupHeaderComparer(SortOrder order) { this.order = order; }

	public int Compare(GroupDescriptor x, GroupDescriptor y)
	{
		int result = Comparer.Default.Compare(x.Header, y.Header);
		return this.order == SortOrder.Descending ? -result : result;
	}
}
