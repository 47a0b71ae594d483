// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
// The base of a grouping strategy: builds the groups of a sorted list and maps items to groups.
using System;
using System.Collections.Generic;

public abstract class ResultAssistant
{
	public abstract IList<GroupDescriptor> BuildGroups(ListViewSortState state);
	public abstract int GetGroupItem(GroupDescriptor group, int index);
	public abstract int GetGroupOf(int itemIndex);
	public abstract int IndexOfItem(GroupDescriptor group, int itemsGroupIndex);
}
