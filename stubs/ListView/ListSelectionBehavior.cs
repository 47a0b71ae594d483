// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;

public class ListSelectionBehavior
{
	public ListSelectionBehavior(bool value) { }
}
