// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;

internal abstract class ResolverBase
{
	public ResolverBase(ListViewHost host) { throw new NotImplementedException(); }
	public virtual object ResolveValue(int index) { throw new NotImplementedException(); }
	public virtual int ResolveNamed(string text, int start, int controlPoint, ListColumn column) { throw new NotImplementedException(); }
	public static int FindIndex(string text, int start, int controlPoint, ListColumn column, ResolverBase resolver) { throw new NotImplementedException(); }
}
