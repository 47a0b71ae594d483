// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;

public class SubItemClickEventArgs : EventArgs
{
	public ListColumn GetColumn() { throw new NotImplementedException(); }
	public object GetRowObject() { throw new NotImplementedException(); }
	public ListItem GetItem() { throw new NotImplementedException(); }
}
