// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;
using System.Drawing;

public class ListSelectionArea
{
	public Rectangle Bounds { get { throw new NotImplementedException(); } }
}
