using System;
using System.Collections;

// Binds a list of items to a view
public sealed class ListBinder : ListBindingBase {
	IList binder; // List to bind
	ItemListView source;
	object currentSort;
	ArrayList sorted = new ArrayList();
	public ListBinder() {
	}

	// Bind list
	public IList GetBoundList() {
		return binder;
	}

	internal void SetBoundList(IList value) {
		binder = value;
		// Only a GroupListView wraps the bound items; duplicates are skipped by Equals.
		GroupListView dw = GetDataView() as GroupListView;
		if (dw != null) {
			foreach (object j in GetBoundList()) {
				object i = dw.CreateBySource(j);
				if (!sorted.Contains(i)) sorted.Add(i);
			}
		}
	}

	public ItemListView GetDataView() {
		return source;
	}

	internal void SetDataView(ItemListView value) {
		source = value;
	}

	public object GetDataValue() {
		return currentSort;
	}

	internal void SetDataValue(object value) {
		currentSort = value;
	}

	public void BindItems() {
		// The whole bound list is appended, even items already added by SetBoundList, so it can
		// hold duplicates.
		sorted.AddRange(GetBoundList());
		GroupListView o = GetDataView() as GroupListView;
		if (o == null) {
			GetDataView().AddItems(sorted);
		} else {
			o.FinishInit(true);
		}
		// For a non-group target the stored value is selected and the method returns, so
		// FinishInit runs only on group views.
		GroupListView target = GetDataView() as GroupListView;
		if (target == null) {
			GetDataView().SelectValue(GetDataValue());
			return;
		}
		target.FinishInit(true);
	}
}
