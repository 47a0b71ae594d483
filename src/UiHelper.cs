using System;
using System.Drawing;
using System.Windows.Forms;

public static class UiHelper
{
	public static Icon ToIcon(Bitmap bitmap) { throw new NotImplementedException(); }
	public static Icon CreateIcon(Bitmap bitmap) { throw new NotImplementedException(); }
	public static void ShowError(string message) { throw new NotImplementedException(); }
	public static void ShowInfo(string message) { throw new NotImplementedException(); }
	public static bool Confirm(string message) { throw new NotImplementedException(); }
	public static void CloseForm(Form form) { throw new NotImplementedException(); }
	public static void SetMessageOwner(Form owner) { throw new NotImplementedException(); }
	public static void ClearItems(ToolStripItemCollection items) { throw new NotImplementedException(); }
	public static void CloseDropDown(ToolStripItem item) { throw new NotImplementedException(); }
	public static void SetSelectedIndex(ComboBox box, int index) { throw new NotImplementedException(); }
	public static void SelectIndex(ComboBox box, int index) { throw new NotImplementedException(); }
	public static void SetValue(ComboBox box, string value, bool add) { throw new NotImplementedException(); }
	public static void SetValue(ComboBox box, string value) { throw new NotImplementedException(); }
	public static void SetValue(NumericUpDown box, int value) { throw new NotImplementedException(); }
	public static void StepValue(NumericUpDown box, int delta) { throw new NotImplementedException(); }
	public static void FillFontList(ComboBox box, string selected, bool flag) { throw new NotImplementedException(); }
}
