// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
// A column reads its value from a row object (Binding<T>'s getter), formats it, and gives the row's
// group key and the group's title.
using System;
using System.Windows.Forms;

public class ListColumn : ColumnHeader
{
	Converter<object, object> getter;
	Action<object, object> setter;
	GroupKeyProvider groupKey;
	FormatDelegate groupTitle;
	LabelFormatter valueText;
	bool checkBoxes;
	bool fillsFreeSpace;

	internal void SetGetter(Converter<object, object> getter) { this.getter = getter; }
	internal void SetValue(object rowObject, object value) { this.setter(rowObject, value); }
	internal void SetValueSetter(Action<object, object> setter) { this.setter = setter; }
	internal bool CanSetValue() { return this.setter != null; }
	internal bool HasCheckBoxes() { return this.checkBoxes; }
	internal bool FillsFreeSpace() { return this.fillsFreeSpace; }

	public string GetCaption() { return this.Text; }

	public string GetText(object rowObject)
	{
		object value = this.MapKey(rowObject);
		if (this.valueText != null)
			return this.valueText(value);
		return value == null ? string.Empty : value.ToString();
	}

	public object MapKey(object key) { return this.getter == null ? null : this.getter(key); }

	public object GetGroupKey(object rowObject)
	{
		return this.groupKey == null ? this.MapKey(rowObject) : this.groupKey(rowObject);
	}

	public string GetGroupText(object groupKey)
	{
		if (this.groupTitle != null)
			return this.groupTitle(groupKey);
		return groupKey == null ? string.Empty : groupKey.ToString();
	}

	public GroupInitializer GetGroupInitializer() { return null; }
	public bool IsFocusable() { return this.setter != null; }
	public void SetFormatter(FormatDelegate formatter) { this.groupTitle = formatter; }
	public void SetLabelFormatter(LabelFormatter formatter) { this.valueText = formatter; }
	public void SetGroupKeyProvider(GroupKeyProvider provider) { this.groupKey = provider; }
	public void SetWidth(int width) { this.Width = width; }

	public void SetMinimumWidth(int width)
	{
		if (this.Width < width)
			this.Width = width;
	}

	// The designer sets these to null or to the value they have without it.
	public void SetCellBounds(object value) { }
	public void SetGroupable(bool value) { }
	public void SetSortable(bool value) { }

	public void SetCheckBoxes(bool value) { this.checkBoxes = value; }
	public void SetFillsFreeSpace(bool value) { this.fillsFreeSpace = value; }
	public void SetHeaderTextAlign(HorizontalAlignment align) { this.TextAlign = align; }
	public void SetCellTextAlign(HorizontalAlignment align) { this.TextAlign = align; }
}
