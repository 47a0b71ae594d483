// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;
using System.Drawing;
using System.Windows.Forms;

public class ListItem : ListViewItem
{
	public object GetTag() { throw new NotImplementedException(); }
	public object GetData() { throw new NotImplementedException(); }
	public object GetRowObject() { throw new NotImplementedException(); }
	public object ipb() { throw new NotImplementedException(); }
	public object GetKey() { throw new NotImplementedException(); }
	public Rectangle GetDisplayBounds() { throw new NotImplementedException(); }
	public Rectangle GetSubItemBounds(int index) { throw new NotImplementedException(); }
}
