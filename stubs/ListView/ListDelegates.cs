// Stands in for the list-view library (a renamed ObjectListView copy): its delegate types, written from their callers.
public delegate string FormatDelegate(object value);

public delegate string LabelFormatter(object value);

public delegate object GroupKeyProvider(object rowObject);

public delegate void GroupInitializer(GroupDescriptor group, ListViewSortState state);

public delegate bool CheckedGetter(object rowObject);

public delegate bool CheckedSetter(object rowObject, bool value);

public delegate void CellEditHandler(object sender, ItemEventArgs e);

public delegate void ItemFormatter(ListItem item);

public delegate object ValueFunction(int index);
