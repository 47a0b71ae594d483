// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
// The base of a binder of a list to a view (ListBinder); the view it fills is the one it selects in.
using System;

public abstract class ListBindingBase
{
}
