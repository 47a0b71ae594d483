// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;

[Flags]
public enum EventSubKind
{
	LVHT_EX_GROUP_COLLAPSE = 1073741824,
	LVHT_EX_GROUP_MINUS_FOOTER_AND_BKGRD = 62914560,
}
