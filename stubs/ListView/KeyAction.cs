// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;

public enum KeyAction
{
	None = 0,
	Escape = 1,
	Hotkey = 2,
	PreviousColumn = 3,
	NextColumn = 4,
	PreviousItem = 5,
	NextItem = 6,
}
