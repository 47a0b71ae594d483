using System;
using System.Drawing;
using System.Windows.Forms;

public static class UiHelper
{
	public static Icon ToIcon(Bitmap bitmap) { throw new NotImplementedException(); }
	public static Icon CreateIcon(Bitmap bitmap) { throw new NotImplementedException(); }
	public static void ShowError(string message) { MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error); }
	public static void ShowInfo(string message) { MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information); }
	public static bool Confirm(string message) { return MessageBox.Show(message, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes; }
	public static void CloseForm(Form form) { throw new NotImplementedException(); }
	public static void SetMessageOwner(Form owner) { throw new NotImplementedException(); }
	public static void ClearItems(ToolStripItemCollection items)
	{
		while (items.Count > 0)
			items[0].Dispose();
	}
	public static void CloseDropDown(ToolStripItem item)
	{
		ToolStripDropDown dropDown = item.Owner as ToolStripDropDown;
		if (dropDown != null)
			dropDown.Close();
	}
	public static void SetSelectedIndex(ComboBox box, int index) { throw new NotImplementedException(); }
	public static void SelectIndex(ComboBox box, int index) { box.SelectedIndex = index >= 0 && index < box.Items.Count ? index : -1; }
	public static void SetValue(ComboBox box, string value, bool add) { throw new NotImplementedException(); }
	public static void SetValue(ComboBox box, string value) { throw new NotImplementedException(); }
	public static void SetValue(NumericUpDown box, int value) { throw new NotImplementedException(); }
	public static void StepValue(NumericUpDown box, int delta) { throw new NotImplementedException(); }
	public static void FillFontList(ComboBox box, string selected, bool flag) { throw new NotImplementedException(); }
}
