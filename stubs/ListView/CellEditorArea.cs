// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
// The area of a list view's cell editor.
using System;
using System.Drawing;

public class CellEditorArea
{
	readonly Rectangle bounds;

	public CellEditorArea(Rectangle bounds) { this.bounds = bounds; }

	public Rectangle Bounds { get { return this.bounds; } }
}
