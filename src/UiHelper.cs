using System;
using System.Drawing;
using System.Windows.Forms;

public static class UiHelper
{
	private static Form messageOwner;

	public static Icon ToIcon(Bitmap bitmap) { return Icon.FromHandle(bitmap.GetHicon()); }
	public static Icon CreateIcon(Bitmap bitmap) { return ToIcon(bitmap); }
	public static void ShowError(string message) { throw new NotImplementedException(); }
	public static void ShowInfo(string message) { throw new NotImplementedException(); }
	public static bool Confirm(string message) { throw new NotImplementedException(); }
	public static void CloseForm(Form form) { form.BeginInvoke(new MethodInvoker(form.Close)); }
	public static void SetMessageOwner(Form owner) { messageOwner = owner; }
	public static void ClearItems(ToolStripItemCollection items) { items.Clear(); }
	public static void CloseDropDown(ToolStripItem item) { throw new NotImplementedException(); }
	public static void SetSelectedIndex(ComboBox box, int index) { box.SelectedIndex = index >= 0 && index < box.Items.Count ? index : 0; }
	public static void SelectIndex(ComboBox box, int index) { SetSelectedIndex(box, index); }
	public static void SetValue(ComboBox box, string value, bool add) { throw new NotImplementedException(); }
	public static void SetValue(ComboBox box, string value) { throw new NotImplementedException(); }
	public static void SetValue(NumericUpDown box, int value) { throw new NotImplementedException(); }
	public static void StepValue(NumericUpDown box, int delta) { box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, box.Value + delta)); }
	public static void FillFontList(ComboBox box, string selected, bool flag) { throw new NotImplementedException(); }
}
