// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
// A plain, non-virtual ListView: one ListItem per model object that passes the filter, grouped by the
// grouping column's key; tiles are drawn by the entry provider (GraphicsResources).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

public class ItemListView : ListView, ISupportInitialize, IResultSource
{
	List<ListColumn> allColumns = new List<ListColumn>();
	ArrayList objects = new ArrayList();
	PredicateFilter filter;
	bool useFiltering;
	bool showGroups = true;
	bool allowReorder;
	bool filling;
	ViewMode mode;
	ListColumn sortColumn;
	IBlockListEntry entryProvider;
	CheckedGetter checkedGetter;
	CheckedSetter checkedSetter;
	CellEditHandler cellEditStarting;
	CellEditHandler cellEditFinishing;
	EventHandler<SubItemClickEventArgs> subItemClick;
	ItemFormatter itemFormatter;
	EventHandler<ResultEventArgs> resultHandler;
	ItemEventArgs editing;
	ListItem pressedItem;
	IList pressedRows;
	CellFocusState focusState;

	public ItemListView()
	{
		this.ItemChecked += this.OnItemCheckedChanged;
		this.MouseUp += this.OnCellClick;
		this.MouseDown += this.OnReorderPress;
		this.MouseUp += this.OnReorderDrop;
	}

	void ISupportInitialize.BeginInit() { }
	void ISupportInitialize.EndInit() { }
	// The tag a new group starts with (GroupingBuilder sets the group key over it).
	public object GetGroupTag() { return null; }

	protected virtual void InsertGroups(IEnumerable<GroupDescriptor> groups)
	{
		foreach (GroupDescriptor group in groups)
			group.InsertInto(this);
	}

	public virtual void ValidateItemSource(ListItemSource source) { }
	public List<ListColumn> GetListColumns() { return this.allColumns; }
	public ListView.ColumnHeaderCollection GetColumnHeaders() { return this.Columns; }
	public ListColumn GetColumn(int index) { return (ListColumn) this.Columns[index]; }
	public IEnumerable GetObjects() { return this.objects; }

	public void SetObjects(IEnumerable objects)
	{
		this.objects = new ArrayList();
		if (objects != null)
		{
			foreach (object o in objects)
				this.objects.Add(o);
		}
		this.BuildList();
	}

	public IEnumerable GetItems() { return this.Items; }

	public void AddItems(ICollection objects)
	{
		this.objects.AddRange(objects);
		this.BuildList();
	}

	// Objects already in the list move to the index (counted among the others).
	public void InsertObjects(int index, ICollection objects)
	{
		ArrayList moved = new ArrayList(objects);
		foreach (object o in moved)
			this.objects.Remove(o);
		this.objects.InsertRange(Math.Min(index, this.objects.Count), moved);
		this.BuildList();
		foreach (ListItem item in this.Items)
			item.Selected = moved.Contains(item.GetTag());
	}

	public void ClearItems() { this.SetObjects(null); }

	public IList GetSelectedObjects()
	{
		ArrayList selected = new ArrayList();
		foreach (ListItem item in this.SelectedItems)
			selected.Add(item.GetTag());
		return selected;
	}

	public IList GetVisibleItems()
	{
		ArrayList visible = new ArrayList();
		foreach (ListItem item in this.Items)
			visible.Add(item.GetTag());
		return visible;
	}

	public object GetItem(int index) { return ((ListItem) this.Items[index]).GetTag(); }
	public int Count { get { return this.Items.Count; } }

	public ListItem GetNextItem(ListItem item)
	{
		int index = item == null ? 0 : item.Index + 1;
		return index < this.Items.Count ? (ListItem) this.Items[index] : null;
	}

	public ListItem GetPreviousItem(ListItem item)
	{
		int index = item == null ? this.Items.Count - 1 : item.Index - 1;
		return index >= 0 ? (ListItem) this.Items[index] : null;
	}

	public void RefreshItem(ListItem item)
	{
		this.FillItem(item);
		this.Invalidate();
	}

	public void RefreshView() { this.BuildList(); }

	public void SetTopIndex(int index)
	{
		if (index < this.Items.Count)
			this.EnsureVisible(index);
	}

	public void SelectValue(object value)
	{
		foreach (ListItem item in this.Items)
			item.Selected = Equals(item.GetTag(), value);
	}

	public PredicateFilter GetFilter() { return this.filter; }

	public void SetFilter(PredicateFilter filter)
	{
		this.filter = filter;
		this.BuildList();
	}

	public void SetView(View view) { this.View = view; }
	public void SetViewMode(ItemListView.ViewMode mode) { this.mode = mode; }

	public void SetShowGroups(bool value)
	{
		this.showGroups = value;
		this.ShowGroups = value;
	}

	public void SetShowCheckBoxes(bool value) { this.CheckBoxes = value; }
	// Set false by the designer on the tile lists; nothing here draws item names.
	public void SetShowNames(bool value) { }
	public void SetUseFiltering(bool value) { this.useFiltering = value; }
	public void SetHideSelection(bool value) { this.HideSelection = value; }
	public void SetMultiSelect(bool value) { this.MultiSelect = value; }

	public void SetAllowReorder(bool value) { this.allowReorder = value; }

	public void SetSortColumn(ListColumn column)
	{
		this.sortColumn = column;
		this.BuildList();
	}

	/// <summary>
	/// The renderer is ignored in this stub; ObjectListView draws owner-drawn cells with the
	/// renderer it is given.
	/// </summary>
	public void SetRenderer(DefaultRenderer renderer) { }
	public void SetBehavior(ListSelectionBehavior behavior) { }
	public void SetEntryProvider(IBlockListEntry provider) { this.entryProvider = provider; }
	public void SetCheckedGetter(CheckedGetter getter) { this.checkedGetter = getter; }
	public void SetCheckedSetter(CheckedSetter setter) { this.checkedSetter = setter; }
	public void SetCellEditStarting(CellEditHandler handler) { this.cellEditStarting = handler; }
	public void SetCellEditFinishing(CellEditHandler handler) { this.cellEditFinishing = handler; }
	public void SetSubItemClickHandler(EventHandler<SubItemClickEventArgs> handler) { this.subItemClick = handler; }
	public void SetItemFormatter(ItemFormatter formatter) { this.itemFormatter = formatter; }
	public void AddClickHandler(EventHandler handler) { this.Click += handler; }
	public void AddResultHandler(EventHandler<ResultEventArgs> handler) { this.resultHandler += handler; }

	public bool CommitEdit()
	{
		if (this.editing == null)
			return false;
		ItemEventArgs e = this.editing;
		this.editing = null;
		ItemEventArgs done = new ItemEventArgs(e.GetSource(), e.TargetControl, e.GetBounds(), e.GetEntry(), e.GetColumnIndex());
		ComboBox combo = done.TargetControl as ComboBox;
		done.SetTag(combo != null && combo.SelectedItem != null ? combo.SelectedItem : (object) done.TargetControl.Text);
		if (this.cellEditFinishing != null)
			this.cellEditFinishing(this, done);
		if (!done.Handled)
			done.GetSource().SetValue(done.GetKey(), done.GetTag());
		this.EndEdit(done);
		return true;
	}

	public void CancelEdit()
	{
		if (this.editing == null)
			return;
		ItemEventArgs e = this.editing;
		this.editing = null;
		this.EndEdit(e);
	}

	public void FocusCell(ListItem item, int column) { this.StartEdit(item, this.GetColumn(column), item.SubItems[column].Bounds); }
	// The cell edited last; it stays after the edit ends, so key moves start from it.
	public CellFocusState FocusState { get { return this.focusState; } }
	public bool IsCellEditing { get { return this.editing != null; } }
	public CellEditorArea EditorArea { get { return new CellEditorArea(this.editing == null ? Rectangle.Empty : this.editing.TargetControl.Bounds); } }

	public enum ViewMode
	{
		Grouped,
		Editable
	}

	ListColumn GetGroupColumn()
	{
		if (this.sortColumn != null)
			return this.sortColumn;
		return this.allColumns.Count > 0 ? this.allColumns[0] : null;
	}

	IList<ListColumn> GetShownColumns()
	{
		List<ListColumn> shown = new List<ListColumn>();
		foreach (ColumnHeader header in this.Columns)
		{
			if (header is ListColumn)
				shown.Add((ListColumn) header);
		}
		return shown.Count > 0 ? shown : this.allColumns;
	}

	void FillItem(ListItem item)
	{
		object row = item.GetTag();
		IList<ListColumn> columns = this.GetShownColumns();
		item.SubItems.Clear();
		item.Text = columns.Count > 0 ? columns[0].GetText(row) : Convert.ToString(row);
		for (int i = 1; i < columns.Count; i++)
			item.SubItems.Add(columns[i].GetText(row));
		if (this.checkedGetter != null)
		{
			bool wasFilling = this.filling;
			this.filling = true;
			item.Checked = this.checkedGetter(row);
			this.filling = wasFilling;
		}
		if (this.itemFormatter != null)
			this.itemFormatter(item);
	}

	void BuildList()
	{
		this.CancelEdit();
		List<ListItem> items = new List<ListItem>();
		foreach (object row in this.objects)
		{
			if (this.useFiltering && this.filter != null && !this.filter.Predicate(row))
				continue;
			ListItem item = new ListItem(row);
			this.FillItem(item);
			items.Add(item);
		}

		this.filling = true;
		this.BeginUpdate();
		try
		{
			this.Items.Clear();
			this.Groups.Clear();
			ListColumn column = this.GetGroupColumn();
			if (this.showGroups && column != null)
				items = this.MakeGroups(column, items);
			this.Items.AddRange(items.ToArray());
		}
		finally
		{
			this.EndUpdate();
			this.filling = false;
		}
	}

	// Items are sorted with the comparer the result handlers leave in the state (stable), then put
	// into one group per key, the groups ordered by key.
	List<ListItem> MakeGroups(ListColumn column, List<ListItem> items)
	{
		ListViewSortState state = new ListViewSortState(this, column, SortOrder.Ascending, null, SortOrder.None, null, SortOrder.None, null, null, false);
		if (this.resultHandler != null)
			this.resultHandler(this, new ResultEventArgs(state));

		IComparer<ListItem> comparer = state.GetSecondaryComparer();
		if (comparer != null)
		{
			ListItem[] sorted = items.ToArray();
			int[] order = new int[sorted.Length];
			for (int i = 0; i < order.Length; i++)
				order[i] = i;
			Array.Sort(order, delegate(int a, int b)
			{
				int c = comparer.Compare(sorted[a], sorted[b]);
				return c != 0 ? c : a.CompareTo(b);
			});
			items = new List<ListItem>();
			foreach (int i in order)
				items.Add(sorted[i]);
		}

		List<GroupDescriptor> groups = new List<GroupDescriptor>();
		Hashtable byKey = new Hashtable();
		GroupDescriptor nullGroup = null;
		for (int i = 0; i < items.Count; i++)
		{
			ListItem item = items[i];
			object key = column.GetGroupKey(item.GetTag());
			GroupDescriptor group = key == null ? nullGroup : (GroupDescriptor) byKey[key];
			if (group == null)
			{
				group = new GroupDescriptor(column.GetGroupText(key));
				group.Tag = key;
				group.Header = key as IComparable;
				group.Indices = new List<int>();
				groups.Add(group);
				if (key == null)
					nullGroup = group;
				else
					byKey[key] = group;
			}
			group.Indices.Add(i);
		}

		IComparer<GroupDescriptor> groupComparer = state.GetPrimaryComparer();
		if (groupComparer != null)
			groups.Sort(groupComparer);
		else
			groups.Sort(delegate(GroupDescriptor x, GroupDescriptor y)
			{
				return Comparer.Default.Compare(x.Header, y.Header);
			});

		this.InsertGroups(groups);
		List<ListItem> grouped = new List<ListItem>();
		foreach (GroupDescriptor group in groups)
		{
			foreach (int i in group.Indices)
			{
				items[i].Group = group.GetGroup();
				grouped.Add(items[i]);
			}
			group.Results = group.Indices.Count;
		}
		return grouped;
	}

	protected override void OnDrawItem(DrawListViewItemEventArgs e)
	{
		GraphicsResources renderer = this.entryProvider as GraphicsResources;
		if (this.View == View.Tile && renderer != null)
			renderer.DrawEntry(e.Graphics, new Rectangle(e.Bounds.Location, this.TileSize), (ListItem) e.Item);
		else if (this.View != View.Details)
			e.DrawDefault = true;
		base.OnDrawItem(e);
	}

	// On Mono a tile's item box is only its icon and label corner; a press anywhere on the tile
	// selects it (a double click then activates it).
	ListViewItem GetTileAt(Point point)
	{
		if (this.View != View.Tile || this.GetItemAt(point.X, point.Y) != null)
			return null;
		foreach (ListViewItem item in this.Items)
		{
			if (new Rectangle(item.Bounds.Location, this.TileSize).Contains(point))
				return item;
		}
		return null;
	}

	protected override void OnMouseDown(MouseEventArgs e)
	{
		ListViewItem tile = this.GetTileAt(e.Location);
		if (tile != null)
		{
			if ((Control.ModifierKeys & Keys.Control) == 0)
				this.SelectedItems.Clear();
			tile.Selected = true;
			tile.Focused = true;
		}
		base.OnMouseDown(e);
	}

	// Mono raises ItemActivate for a double-click anywhere in the list, even where no item is.
	protected override void OnItemActivate(EventArgs e)
	{
		if (this.FocusedItem != null)
			base.OnItemActivate(e);
	}

	protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
	{
		ListColumn column = this.Columns[e.ColumnIndex] as ListColumn;
		ListItem item = e.Item as ListItem;
		if (column != null && item != null && column.HasCheckBoxes())
		{
			if (item.Selected && (this.FullRowSelect || e.ColumnIndex == 0))
				e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
			else
				e.DrawBackground();
			bool on = column.MapKey(item.GetTag()) is bool && (bool) column.MapKey(item.GetTag());
			Size box = CheckBoxRenderer.GetGlyphSize(e.Graphics, CheckBoxState.UncheckedNormal);
			Point at = new Point(e.Bounds.X + (e.Bounds.Width - box.Width) / 2, e.Bounds.Y + (e.Bounds.Height - box.Height) / 2);
			CheckBoxRenderer.DrawCheckBox(e.Graphics, at, on ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
		}
		else
		{
			e.DrawDefault = true;
		}
		base.OnDrawSubItem(e);
	}

	protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
	{
		e.DrawDefault = true;
		base.OnDrawColumnHeader(e);
	}

	protected override void OnResize(EventArgs e)
	{
		base.OnResize(e);
		ListColumn fill = null;
		int others = 0;
		foreach (ColumnHeader header in this.Columns)
		{
			if (fill == null && header is ListColumn && ((ListColumn) header).FillsFreeSpace())
				fill = (ListColumn) header;
			else
				others += header.Width;
		}
		if (fill != null && this.View == View.Details)
			fill.Width = Math.Max(30, this.ClientSize.Width - others);
	}

	void OnItemCheckedChanged(object sender, ItemCheckedEventArgs e)
	{
		ListItem item = e.Item as ListItem;
		if (this.filling || this.checkedSetter == null || item == null)
			return;
		this.checkedSetter(item.GetTag(), item.Checked);
		this.RefreshItem(item);
	}

	// A click on a cell toggles a checkbox column, reports the sub-item, and in editable mode starts
	// editing a column that has a setter.
	void OnCellClick(object sender, MouseEventArgs e)
	{
		// A press may be released outside the list, where Mono's HitTest throws for a negative point.
		if (!this.ClientRectangle.Contains(e.Location))
			return;
		ListViewHitTestInfo hit = this.HitTest(e.Location);
		ListItem item = hit.Item as ListItem;
		if (e.Button != MouseButtons.Left || item == null || item != this.pressedItem || hit.SubItem == null || this.View != View.Details)
			return;
		int index = item.SubItems.IndexOf(hit.SubItem);
		ListColumn column = index >= 0 && index < this.Columns.Count ? this.Columns[index] as ListColumn : null;
		if (column == null)
			return;
		if (column.HasCheckBoxes() && column.CanSetValue())
		{
			object value = column.MapKey(item.GetTag());
			column.SetValue(item.GetTag(), !(value is bool && (bool) value));
			this.RefreshItem(item);
			return;
		}
		if (this.subItemClick != null)
			this.subItemClick(this, new SubItemClickEventArgs(column, item.GetTag(), item));
		if (this.mode == ViewMode.Editable && column.CanSetValue())
			this.StartEdit(item, column, index == 0 ? item.GetBounds(ItemBoundsPortion.Label) : hit.SubItem.Bounds);
	}

	void StartEdit(ListItem item, ListColumn column, Rectangle bounds)
	{
		this.CancelEdit();
		TextBox box = new TextBox();
		box.Text = column.GetText(item.GetTag());
		box.Bounds = bounds;
		ItemEventArgs e = new ItemEventArgs(column, box, bounds, item, column.Index);
		if (this.cellEditStarting != null)
			this.cellEditStarting(this, e);
		if (e.TargetControl != box)
			box.Dispose();
		if (e.Handled || e.TargetControl == null)
			return;
		Control editor = e.TargetControl;
		this.editing = e;
		this.focusState = new CellFocusState(item, column.Index);
		editor.Leave += delegate { if (this.editing == e) this.CommitEdit(); };
		editor.KeyDown += delegate(object s, KeyEventArgs k)
		{
			if (k.KeyCode == Keys.Enter)
				this.CommitEdit();
			else if (k.KeyCode == Keys.Escape)
				this.CancelEdit();
			else
				return;
			this.Focus();
		};
		this.Controls.Add(editor);
		editor.Focus();
	}

	void EndEdit(ItemEventArgs e)
	{
		this.Controls.Remove(e.TargetControl);
		e.TargetControl.Dispose();
		if (e.GetEntry().ListView == this)
			this.RefreshItem(e.GetEntry());
	}

	// Reorder: the rows pressed (the selection when the press is on it) and released on another row
	// move there (Mono raises no ItemDrag, and moves the selection while the button is down).
	void OnReorderPress(object sender, MouseEventArgs e)
	{
		this.pressedItem = this.GetItemAt(e.X, e.Y) as ListItem;
		this.pressedRows = this.pressedItem == null || !this.pressedItem.Selected ? null : this.GetSelectedObjects();
	}

	void OnReorderDrop(object sender, MouseEventArgs e)
	{
		ListItem pressed = this.pressedItem;
		this.pressedItem = null;
		ListItem target = this.GetItemAt(e.X, e.Y) as ListItem;
		if (!this.allowReorder || pressed == null || target == null || target == pressed)
			return;
		IList moved = this.pressedRows ?? new object[] { pressed.GetTag() };
		if (moved.Contains(target.GetTag()))
			return;
		int index = this.objects.IndexOf(target.GetTag());
		foreach (object o in moved)
		{
			if (this.objects.IndexOf(o) < this.objects.IndexOf(target.GetTag()))
				index--;
		}
		if (pressed.Index > target.Index)
			index--;
		this.InsertObjects(index + 1, moved);
	}
}
