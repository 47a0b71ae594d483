using System.Collections.Generic;
using System.Windows.Forms;

// Sort and view state of a list view
public sealed partial class ListViewSortState {
	ItemListView words;
	ListColumn relevances;
	SortOrder relevanceSort;
	IComparer<GroupDescriptor> wordsSort;
	IComparer<ListItem> relevanceSort2;
	ListColumn triads2nd;
	SortOrder _2ndSort;
	ListColumn bookmarks;
	SortOrder bookmarkSort;
	string uiLang;
	string tranWord;
	bool invertWord;
	/// <summary>
	/// The arguments are stored unchanged; none is checked for null.
	/// </summary>
	public ListViewSortState(ItemListView words, ListColumn relevances, SortOrder relevanceSort, ListColumn triads2nd, SortOrder _2ndSort, ListColumn bookmarks, SortOrder bookmarkSort, string uiLang, string tranWord, bool invertWord) {
		this.words = words;
		this.relevances = relevances;
		this.relevanceSort = relevanceSort;
		this.triads2nd = triads2nd;
		this._2ndSort = _2ndSort;
		this.bookmarks = bookmarks;
		this.bookmarkSort = bookmarkSort;
		this.invertWord = invertWord;
		this.uiLang = uiLang;
		this.tranWord = tranWord;
	}

	public ItemListView GetDataSource() {
		return words;
	}
	public void SetDataSource(ItemListView value) {
		words = value;
	}

	public ListColumn GetPrimaryColumn() {
		return relevances;
	}
	public void SetPrimaryColumn(ListColumn value) {
		relevances = value;
	}

	public SortOrder GetPrimarySortOrder() {
		return relevanceSort;
	}
	public void SetPrimarySortOrder(SortOrder value) {
		relevanceSort = value;
	}

	public IComparer<GroupDescriptor> GetPrimaryComparer() {
		return wordsSort;
	}
	public void SetPrimaryComparer(IComparer<GroupDescriptor> value) {
		wordsSort = value;
	}

	public IComparer<ListItem> GetSecondaryComparer() {
		return relevanceSort2;
	}
	/// <summary>
	/// This overload sets the secondary comparer, though it shares the name with the primary setter
	/// and differs only in parameter type.
	/// </summary>
	public void SetPrimaryComparer(IComparer<ListItem> value) {
		relevanceSort2 = value;
	}

	public ListColumn GetSecondaryColumn() {
		return triads2nd;
	}
	public void SetSecondaryColumn(ListColumn value) {
		triads2nd = value;
	}

	public SortOrder GetSecondarySortOrder() {
		return _2ndSort;
	}
	public void SetSecondarySortOrder(SortOrder value) {
		_2ndSort = value;
	}

	public ListColumn GetTertiaryColumn() {
		return bookmarks;
	}
	public void SetTertiaryColumn(ListColumn value) {
		bookmarks = value;
	}

	public SortOrder GetTertiarySortOrder() {
		return bookmarkSort;
	}
	public void SetTertiarySortOrder(SortOrder value) {
		bookmarkSort = value;
	}

	/// <summary>
	/// Each accessor reads or writes the field its constructor argument set.
	/// </summary>
	public string GetLabelText() {
		return uiLang;
	}
	public void SetLabelText(string value) {
		uiLang = value;
	}

	public string GetHintText() {
		return tranWord;
	}
	public void SetHintText(string value) {
		tranWord = value;
	}

	public bool GetIgnoreCase() {
		return invertWord;
	}
	public void SetIgnoreCase(bool value) {
		invertWord = value;
	}
}
