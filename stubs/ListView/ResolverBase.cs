// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
// The base of a row source that gives a list view its rows by index and finds a row by its text.
using System;

internal abstract class ResolverBase
{
	private readonly ListViewHost host;

	public ResolverBase(ListViewHost host) { this.host = host; }

	public virtual object ResolveValue(int index) { return null; }

	public virtual int ResolveNamed(string text, int start, int end, ListColumn column) { return -1; }

	// The first row from start to end (both included, in either direction) whose text in the
	// column begins with the text, ignoring case; -1 when there is none.
	public static int FindIndex(string text, int start, int end, ListColumn column, ResolverBase resolver)
	{
		int step = start <= end ? 1 : -1;
		for (int i = start; i != end + step; i += step)
		{
			string value = column.GetText(resolver.ResolveValue(i));
			if (value.StartsWith(text, StringComparison.CurrentCultureIgnoreCase))
				return i;
		}
		return -1;
	}
}
