// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;

public class SubItemClickEventArgs : EventArgs
{
	ListColumn column;
	object rowObject;
	ListItem item;

	public SubItemClickEventArgs(ListColumn column, object rowObject, ListItem item)
	{
		this.column = column;
		this.rowObject = rowObject;
		this.item = item;
	}

	public ListColumn GetColumn() { return this.column; }
	public object GetRowObject() { return this.rowObject; }
	public ListItem GetItem() { return this.item; }
}
