// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;
using System.Windows.Forms;

public class ListColumn : ColumnHeader
{
	public string GetCaption() { throw new NotImplementedException(); }
	public string GetText(object rowObject) { throw new NotImplementedException(); }
	public string Decode(object rowObject) { throw new NotImplementedException(); }
	public object MapKey(object key) { throw new NotImplementedException(); }
	public object GetGroupKey(object rowObject) { throw new NotImplementedException(); }
	public string GetGroupText(object groupKey) { throw new NotImplementedException(); }
	public GroupInitializer GetGroupInitializer() { throw new NotImplementedException(); }
	public bool IsFocusable() { throw new NotImplementedException(); }
	public void SetFormatter(FormatDelegate formatter) { throw new NotImplementedException(); }
	public void SetLabelFormatter(LabelFormatter formatter) { throw new NotImplementedException(); }
	public void SetGroupKeyProvider(GroupKeyProvider provider) { throw new NotImplementedException(); }
	public void SetWidth(int width) { throw new NotImplementedException(); }
	public void SetPreferredWidth(int width) { throw new NotImplementedException(); }
	public void SetMinimumWidth(int width) { throw new NotImplementedException(); }
	public void SetImageBounds(object value) { throw new NotImplementedException(); }
	public void SetCellBounds(object value) { throw new NotImplementedException(); }
	public void SetHeaderImageBounds(object value) { throw new NotImplementedException(); }
	public void SetGroupable(bool value) { throw new NotImplementedException(); }
	public void SetSortable(bool value) { throw new NotImplementedException(); }
	public void SetCheckBoxes(bool value) { throw new NotImplementedException(); }
	public void SetFillsFreeSpace(bool value) { throw new NotImplementedException(); }
	public void SetHeaderTextAlign(HorizontalAlignment align) { throw new NotImplementedException(); }
	public void SetCellTextAlign(HorizontalAlignment align) { throw new NotImplementedException(); }
}
