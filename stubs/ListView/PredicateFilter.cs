// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;

public class PredicateFilter
{
	internal readonly Predicate<object> Predicate;

	public PredicateFilter(Predicate<object> predicate) { this.Predicate = predicate; }
}
