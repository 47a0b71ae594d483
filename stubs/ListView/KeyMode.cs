// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;

public enum KeyMode
{
	None = 0,
	Activate = 1,
	Wrap = 2,
	WrapToNextItem = 3,
	Continue = 4,
}
