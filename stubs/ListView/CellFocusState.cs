// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;

public class CellFocusState
{
	public ListItem GetItem() { throw new NotImplementedException(); }
	public int GetColumnIndex() { throw new NotImplementedException(); }
}
