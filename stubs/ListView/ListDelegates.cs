// Stands in for the list-view library (a renamed ObjectListView copy): its delegate types, written from their callers.
public delegate string FormatDelegate(object value);

public delegate string LabelFormatter(object value);

public delegate object GroupKeyProvider(object rowObject);

public delegate void GroupInitializer(GroupDescriptor group, ListViewSortState state);

public delegate bool ItemFilterHandler(object rowObject);

public delegate bool ItemSorterHandler(object rowObject, bool value);

public delegate void RowPainter(object sender, ItemEventArgs e);

public delegate void CellEditor(ListItem item);

public delegate object ValueFunction(int index);
