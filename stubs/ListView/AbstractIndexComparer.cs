// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

public class AbstractIndexComparer : IComparer<GroupDescriptor>
{
	public AbstractIndexComparer(SortOrder order) { throw new NotImplementedException(); }
	public int Compare(GroupDescriptor x, GroupDescriptor y) { throw new NotImplementedException(); }
}
