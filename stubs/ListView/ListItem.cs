// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;
using System.Drawing;
using System.Windows.Forms;

public class ListItem : ListViewItem
{
	object rowObject;

	public ListItem(object rowObject) { this.rowObject = rowObject; }
	public object GetTag() { return this.rowObject; }
	public Rectangle GetDisplayBounds() { return this.Bounds; }
	public Rectangle GetSubItemBounds(int index) { return this.SubItems[index].Bounds; }
}
