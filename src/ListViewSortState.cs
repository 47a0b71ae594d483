/*
 * Plain state holder for how an ItemListView is sorted and labelled: three column and order pairs,
 * comparers for groups and items, label and hint text, and a first-column flag. The constructor
 * sets every field except the two comparers, which stay null until their setters run. No member
 * derives one field from another; each getter returns what was last stored.
 */
using System.Collections.Generic;
using System.Windows.Forms;

// Sort and view state of a list view
public sealed partial class ListViewSortState {
	ItemListView dataSource;
	ListColumn primaryColumn;
	SortOrder primarySortOrder;
	/// <summary>
	/// Compares GroupDescriptor values, whereas secondaryComparer compares ListItem values; neither
	/// is set by the constructor.
	/// </summary>
	IComparer<GroupDescriptor> primaryComparer;
	IComparer<ListItem> secondaryComparer;
	ListColumn secondaryColumn;
	SortOrder secondarySortOrder;
	ListColumn tertiaryColumn;
	SortOrder tertiarySortOrder;
	string labelText;
	string hintText;
	/// <summary>
	/// Stored and returned only; nothing in this class acts on it.
	/// </summary>
	bool sortByFirstColumn;
	/// <summary>
	/// Each parameter is stored in its like-named field; the assignment order below does not
	/// matter.
	/// </summary>
	public ListViewSortState(ItemListView dataSource, ListColumn primaryColumn, SortOrder primarySortOrder, ListColumn secondaryColumn, SortOrder secondarySortOrder, ListColumn tertiaryColumn, SortOrder tertiarySortOrder, string labelText, string hintText, bool sortByFirstColumn) {
		this.dataSource = dataSource;
		this.primaryColumn = primaryColumn;
		this.primarySortOrder = primarySortOrder;
		this.secondaryColumn = secondaryColumn;
		this.secondarySortOrder = secondarySortOrder;
		this.tertiaryColumn = tertiaryColumn;
		this.tertiarySortOrder = tertiarySortOrder;
		this.sortByFirstColumn = sortByFirstColumn;
		this.labelText = labelText;
		this.hintText = hintText;
	}

	public ItemListView GetDataSource() {
		return dataSource;
	}
	public void SetDataSource(ItemListView value) {
		dataSource = value;
	}

	public ListColumn GetPrimaryColumn() {
		return primaryColumn;
	}
	public void SetPrimaryColumn(ListColumn value) {
		primaryColumn = value;
	}

	public SortOrder GetPrimarySortOrder() {
		return primarySortOrder;
	}
	public void SetPrimarySortOrder(SortOrder value) {
		primarySortOrder = value;
	}

	public IComparer<GroupDescriptor> GetPrimaryComparer() {
		return primaryComparer;
	}
	public void SetPrimaryComparer(IComparer<GroupDescriptor> value) {
		primaryComparer = value;
	}

	public IComparer<ListItem> GetSecondaryComparer() {
		return secondaryComparer;
	}
	public void SetSecondaryComparer(IComparer<ListItem> value) {
		secondaryComparer = value;
	}

	public ListColumn GetSecondaryColumn() {
		return secondaryColumn;
	}
	public void SetSecondaryColumn(ListColumn value) {
		secondaryColumn = value;
	}

	public SortOrder GetSecondarySortOrder() {
		return secondarySortOrder;
	}
	public void SetSecondarySortOrder(SortOrder value) {
		secondarySortOrder = value;
	}

	public ListColumn GetTertiaryColumn() {
		return tertiaryColumn;
	}
	public void SetTertiaryColumn(ListColumn value) {
		tertiaryColumn = value;
	}

	public SortOrder GetTertiarySortOrder() {
		return tertiarySortOrder;
	}
	public void SetTertiarySortOrder(SortOrder value) {
		tertiarySortOrder = value;
	}

	public string GetLabelText() {
		return labelText;
	}
	public void SetLabelText(string value) {
		labelText = value;
	}

	public string GetHintText() {
		return hintText;
	}
	public void SetHintText(string value) {
		hintText = value;
	}

	public bool GetSortByFirstColumn() {
		return sortByFirstColumn;
	}
	public void SetSortByFirstColumn(bool value) {
		sortByFirstColumn = value;
	}
}
