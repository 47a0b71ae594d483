// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;

public class ComponentBindingSource
{
	readonly string name;

	public ComponentBindingSource(string name) { this.name = name; }

	public string GetName() { return this.name; }
}
