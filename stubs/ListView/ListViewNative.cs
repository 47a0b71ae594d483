// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;
using System.Windows.Forms;

public static class ListViewNative
{
	public static void SetItemCount(ListView listView, int count) { throw new NotImplementedException(); }
	public static void ClearGroups(ListView listView) { listView.Groups.Clear(); }
}
