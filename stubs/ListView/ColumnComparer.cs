// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
// Orders rows by the value of one column, ties by a second column; descending order reverses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

public class ColumnComparer : IComparer<object>
{
	readonly ListColumn primary, secondary;
	readonly SortOrder primaryOrder, secondaryOrder;

	public ColumnComparer(ListColumn primary, SortOrder primaryOrder, ListColumn secondary, SortOrder secondaryOrder)
	{
		this.primary = primary;
		this.primaryOrder = primaryOrder;
		this.secondary = secondary;
		this.secondaryOrder = secondaryOrder;
	}

	public int Compare(object x, object y)
	{
		int result = CompareBy(this.primary, this.primaryOrder, x, y);
		return result != 0 ? result : CompareBy(this.secondary, this.secondaryOrder, x, y);
	}

	static int CompareBy(ListColumn column, SortOrder order, object x, object y)
	{
		if (column == null || order == SortOrder.None)
			return 0;
		int result = Comparer.Default.Compare(column.MapKey(x), column.MapKey(y));
		return order == SortOrder.Descending ? -result : result;
	}
}
