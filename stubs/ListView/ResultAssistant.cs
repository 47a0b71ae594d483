// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;
using System.Collections.Generic;

public abstract class ResultAssistant
{
	public virtual IList<GroupDescriptor> BuildGroups(ListViewSortState state) { throw new NotImplementedException(); }
	public virtual int GetGroupItem(GroupDescriptor group, int index) { throw new NotImplementedException(); }
	public virtual int GetGroupOf(int itemIndex) { throw new NotImplementedException(); }
	public virtual int IndexOfItem(GroupDescriptor group, int itemsGroupIndex) { throw new NotImplementedException(); }
}
