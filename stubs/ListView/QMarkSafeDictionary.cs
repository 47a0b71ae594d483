// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;
using System.Collections.Generic;

public class QMarkSafeDictionary<TKey, TValue> : Dictionary<TKey, TValue>
{
}
