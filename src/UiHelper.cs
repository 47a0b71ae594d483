/*
 * Small WinForms helpers: message boxes titled with the product name, icon conversion, combo box
 * and numeric box setters that avoid out-of-range errors, tool strip clean-up and a font list
 * filler. Only ShowError uses the form stored by SetMessageOwner as the owner of its box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HanziSearcher.GdiSharp;

public static class UiHelper
{
	private static Form messageOwner;

	public static Icon ToIcon(Bitmap bitmap) { return Icon.FromHandle(bitmap.GetHicon()); }
	public static Icon CreateIcon(Bitmap bitmap) { return ToIcon(bitmap); }
	public static void ShowError(string message) { MessageBox.Show(messageOwner, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error); }
	public static void ShowInfo(string message) { MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information); }
	public static bool Confirm(string message) { return MessageBox.Show(message, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes; }
	/// <summary>
	/// BeginInvoke posts the close to the form's message loop, so the form closes after the current
	/// handler returns.
	/// </summary>
	public static void CloseForm(Form form) { form.BeginInvoke(new MethodInvoker(form.Close)); }
	public static void SetMessageOwner(Form owner) { messageOwner = owner; }
	public static void ClearItems(ToolStripItemCollection items)
	{
		// Disposing a tool strip item removes it from its owner's collection, so the count drops
		// on each pass; without that, the loop would never end.
		while (items.Count > 0)
			items[0].Dispose();
	}
	public static void CloseDropDown(ToolStripItem item)
	{
		ToolStripDropDown dropDown = item.Owner as ToolStripDropDown;
		if (dropDown != null)
			dropDown.Close();
	}
	/// <summary>
	/// An index outside the list falls back to entry 0: index 5 with three items selects item 0.
	/// </summary>
	public static void SetSelectedIndex(ComboBox box, int index) { box.SelectedIndex = index >= 0 && index < box.Items.Count ? index : 0; }
	public static void SelectIndex(ComboBox box, int index) { SetSelectedIndex(box, index); }
	// An entry with the same text is selected; other text goes into the edit box.
	public static void SetValue(ComboBox box, string value)
	{
		int index = box.FindStringExact(value);
		if (index >= 0) box.SelectedIndex = index;
		else box.Text = value;
	}

	// The value is clamped to the control's range, which would otherwise throw.
	public static void SetValue(NumericUpDown box, int value)
	{
		// With Minimum 1 and Maximum 10, a value of 15 becomes 10 and a value of -3 becomes 1.
		box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, value));
	}

	public static void StepValue(NumericUpDown box, int delta) { SetValue(box, (int)box.Value + delta); }

	// Entry 0 stands for the default font; the installed faces follow. An unknown or empty name selects entry 0.
	public static void FillFontList(ComboBox box, string selected, bool trueTypeOnly)
	{
		box.BeginUpdate();
		box.Items.Clear();
		box.Items.Add(SystemFonts.DefaultFont.Name);
		foreach (FontFamilyInfo family in GdiPainter.GetFilteredItems(trueTypeOnly))
			box.Items.Add(family.GetLogFont().FaceName);
		box.EndUpdate();
		int index = string.IsNullOrEmpty(selected) ? -1 : box.FindStringExact(selected, 0);
		box.SelectedIndex = index > 0 ? index : 0;
	}
}
