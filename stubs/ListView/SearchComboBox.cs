// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;
using System.Windows.Forms;

// A query box whose drop-down keeps the queries searched, the latest first.
public class SearchComboBox : ComboBox
{
	public void FlushRecents()
	{
		string text = this.Text;
		if (text.Length == 0)
			return;
		this.Items.Remove(text);
		this.Items.Insert(0, text);
		this.Text = text;
	}
}
