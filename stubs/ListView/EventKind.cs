// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;
using System.Drawing;

public enum EventKind
{
	Nothing = 0,
	Text = 1,
	Image = 2,
	CheckBox = 3,
	Group = 4,
	GroupExpander = 5,
}
