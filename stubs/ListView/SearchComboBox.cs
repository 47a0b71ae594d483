// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;
using System.Windows.Forms;

public class SearchComboBox : ComboBox
{
	public void FlushRecents() { throw new NotImplementedException(); }
}
