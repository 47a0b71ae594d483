// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
// Typed getter, setter and group key of a column, for rows of type T.
using System;

public class Binding<T>
{
	ListColumn column;

	public Binding(ListColumn column) { this.column = column; }

	public void SetGetter(Binding<T>.ValueGetter getter)
	{
		this.column.SetGetter(delegate(object row) { return getter((T) row); });
	}

	public void SetKeySelector(Binding<T>.SortKeySelector selector)
	{
		this.column.SetGroupKeyProvider(delegate(object row) { return selector((T) row); });
	}

	public void SetSetter(Binding<T>.ItemSetter setter)
	{
		this.column.SetValueSetter(delegate(object row, object value) { setter((T) row, value); });
	}

	public delegate object ValueGetter(T item);
	public delegate object SortKeySelector(T item);
	public delegate void ItemSetter(T item, object value);
}
