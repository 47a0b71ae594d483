// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

public class RadicalIndexComparer : IComparer<object>
{
	public RadicalIndexComparer(ListColumn primary, SortOrder primaryOrder, ListColumn secondary, SortOrder secondaryOrder) { throw new NotImplementedException(); }
	public int Compare(object x, object y) { throw new NotImplementedException(); }
}
