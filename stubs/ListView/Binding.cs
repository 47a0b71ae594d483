// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;

public class Binding<T>
{
	public Binding(ListColumn column) { throw new NotImplementedException(); }
	public void SetGetter(Binding<T>.FlagGetter getter) { throw new NotImplementedException(); }
	public void SetFlagGetter(Binding<T>.FlagGetter getter) { throw new NotImplementedException(); }
	public void SetValueGetter(Binding<T>.FlagGetter getter) { throw new NotImplementedException(); }
	public void SetKeySelector(Binding<T>.SortKeySelector selector) { throw new NotImplementedException(); }
	public void SetSortKeySelector(Binding<T>.SortKeySelector selector) { throw new NotImplementedException(); }
	public void SetSetter(Binding<T>.ItemSetter setter) { throw new NotImplementedException(); }
	public delegate object FlagGetter(T item);
	public delegate object SortKeySelector(T item);
	public delegate void ItemSetter(T item, object value);
}
