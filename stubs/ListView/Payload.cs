// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;
using System.Windows.Forms;

public class Payload : ListViewItem.ListViewSubItem
{
	public object GetValue() { throw new NotImplementedException(); }
}
