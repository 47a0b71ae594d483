// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
// The cell of a list view that is (or was last) edited.
using System;

public class CellFocusState
{
	readonly ListItem item;
	readonly int columnIndex;

	public CellFocusState(ListItem item, int columnIndex)
	{
		this.item = item;
		this.columnIndex = columnIndex;
	}

	public ListItem GetItem() { return this.item; }
	public int GetColumnIndex() { return this.columnIndex; }
}
