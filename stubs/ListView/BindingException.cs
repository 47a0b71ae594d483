// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
// A failed binding: the binding source, the error it met and the exception behind it.
using System;

public class BindingException : Exception
{
	readonly ComponentBindingSource source;
	readonly object error;

	public BindingException(string message, ComponentBindingSource source, object error, Exception inner)
		: base(message, inner)
	{
		this.source = source;
		this.error = error;
	}

	public ComponentBindingSource GetSource() { return this.source; }
	public object GetError() { return this.error; }
}
