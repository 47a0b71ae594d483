// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

public class ItemListView : ListView, ISupportInitialize, IResultSource
{
	void ISupportInitialize.BeginInit() { }
	void ISupportInitialize.EndInit() { }
	public object GetGroupTag() { throw new NotImplementedException(); }
	protected virtual void InsertGroups(IEnumerable<GroupDescriptor> groups) { throw new NotImplementedException(); }
	public virtual void ValidateItemSource(ListItemSource source) { throw new NotImplementedException(); }
	public List<ListColumn> GetListColumns() { throw new NotImplementedException(); }
	public List<ListColumn> GetAllColumns() { throw new NotImplementedException(); }
	public ListView.ColumnHeaderCollection GetColumns() { throw new NotImplementedException(); }
	public ListView.ColumnHeaderCollection GetColumnHeaders() { throw new NotImplementedException(); }
	public ListView.ColumnHeaderCollection GetHeaderColumns() { throw new NotImplementedException(); }
	public ListView.ColumnHeaderCollection GetHeaderCollection() { throw new NotImplementedException(); }
	public ListColumn GetColumn(int index) { throw new NotImplementedException(); }
	public IEnumerable GetObjects() { throw new NotImplementedException(); }
	public void SetObjects(IEnumerable objects) { throw new NotImplementedException(); }
	public IEnumerable GetItems() { throw new NotImplementedException(); }
	public void SetItems(IEnumerable objects) { throw new NotImplementedException(); }
	public void AddItems(ICollection objects) { throw new NotImplementedException(); }
	public void InsertObjects(int index, ICollection objects) { throw new NotImplementedException(); }
	public void ClearItems() { throw new NotImplementedException(); }
	public IList GetSelectedObjects() { throw new NotImplementedException(); }
	public IList GetSelectedItems() { throw new NotImplementedException(); }
	public IList GetVisibleItems() { throw new NotImplementedException(); }
	public object GetItem(int index) { throw new NotImplementedException(); }
	public object GetObjectAt(int index) { throw new NotImplementedException(); }
	public object GetItemAt(int index) { throw new NotImplementedException(); }
	public int Count { get { throw new NotImplementedException(); } }
	public object Item(int index) { throw new NotImplementedException(); }
	public ListItem GetNextItem(ListItem item) { throw new NotImplementedException(); }
	public ListItem GetPreviousItem(ListItem item) { throw new NotImplementedException(); }
	public void RefreshItem(ListItem item) { throw new NotImplementedException(); }
	public void RefreshItems() { throw new NotImplementedException(); }
	public void RefreshView() { throw new NotImplementedException(); }
	public void Regroup() { throw new NotImplementedException(); }
	public void SetTopIndex(int index) { throw new NotImplementedException(); }
	public void SelectValue(object value) { throw new NotImplementedException(); }
	public PredicateFilter GetFilter() { throw new NotImplementedException(); }
	public void SetFilter(PredicateFilter filter) { throw new NotImplementedException(); }
	public void SetView(View view) { throw new NotImplementedException(); }
	public void SetViewMode(View view) { throw new NotImplementedException(); }
	public void SetViewMode(ItemListView.ViewMode mode) { throw new NotImplementedException(); }
	public void SetShowGroups(bool value) { throw new NotImplementedException(); }
	public void SetGroupingEnabled(bool value) { throw new NotImplementedException(); }
	public void SetShowCheckBoxes(bool value) { throw new NotImplementedException(); }
	public void SetShowItemLabels(bool value) { throw new NotImplementedException(); }
	public void SetShowNames(bool value) { throw new NotImplementedException(); }
	public void SetSmoothDrawing(bool value) { throw new NotImplementedException(); }
	public void SetDoubleBuffered(bool value) { throw new NotImplementedException(); }
	public void SetHideSelection(bool value) { throw new NotImplementedException(); }
	public void SetMultiSelect(bool value) { throw new NotImplementedException(); }
	public void SetAllowReorder(bool value) { throw new NotImplementedException(); }
	public void SetSortColumn(ListColumn column) { throw new NotImplementedException(); }
	public void SetRenderer(DefaultRenderer renderer) { throw new NotImplementedException(); }
	public void SetBehavior(ListSelectionBehavior behavior) { throw new NotImplementedException(); }
	internal void SetBlockEntry(GraphicsResources entry) { throw new NotImplementedException(); }
	internal void SetEntry(GraphicsResources entry) { throw new NotImplementedException(); }
	public void SetEntryProvider(IBlockListEntry provider) { throw new NotImplementedException(); }
	public void SetCheckedGetter(ItemFilterHandler getter) { throw new NotImplementedException(); }
	public void SetCheckedSetter(ItemSorterHandler setter) { throw new NotImplementedException(); }
	public void SetCellEditStarting(RowPainter handler) { throw new NotImplementedException(); }
	public void SetCellEditFinishing(RowPainter handler) { throw new NotImplementedException(); }
	public void SetSubItemClickHandler(EventHandler<SubItemClickEventArgs> handler) { throw new NotImplementedException(); }
	public void SetItemFormatter(CellEditor formatter) { throw new NotImplementedException(); }
	public void AddClickHandler(EventHandler handler) { throw new NotImplementedException(); }
	public void AddResultHandler(EventHandler<ResultEventArgs> handler) { throw new NotImplementedException(); }
	public bool CommitEdit() { throw new NotImplementedException(); }
	public void CancelEdit() { throw new NotImplementedException(); }
	public void FocusCell(ListItem item, int column) { throw new NotImplementedException(); }
	public CellFocusState FocusState { get { throw new NotImplementedException(); } }
	public bool Expanded { get { throw new NotImplementedException(); } }
	public ListSelectionArea VisualSelection { get { throw new NotImplementedException(); } }
	public enum ViewMode
	{
		Grouped,
		Editable
	}
}
