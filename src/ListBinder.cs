/*
 * Holds a bound list, a target view and a value to select, and pushes the list's items into the
 * view. When the view is a GroupListView, SetBoundList converts each model through CreateBySource
 * and collects only new items, so SetDataView must come first. BindItems then appends the raw list
 * and either adds the items and selects the value, or finishes group initialization.
 */
using System;
using System.Collections;

// Binds a list of items to a view
public sealed class ListBinder : ListBindingBase {
	IList boundList;
	ItemListView dataView;
	object dataValue;
	ArrayList items = new ArrayList();
	public ListBinder() {
	}

	// Bind list
	public IList GetBoundList() {
		return boundList;
	}

	internal void SetBoundList(IList value) {
		boundList = value;
		GroupListView groupView = GetDataView() as GroupListView;
		if (groupView != null) {
			foreach (object model in GetBoundList()) {
				object item = groupView.CreateBySource(model);
				if (!items.Contains(item)) items.Add(item);
			}
		}
	}

	public ItemListView GetDataView() {
		return dataView;
	}

	internal void SetDataView(ItemListView value) {
		dataView = value;
	}

	public object GetDataValue() {
		return dataValue;
	}

	internal void SetDataValue(object value) {
		dataValue = value;
	}

	public void BindItems() {
		items.AddRange(GetBoundList());
		GroupListView groupView = GetDataView() as GroupListView;
		if (groupView == null) {
			GetDataView().AddItems(items);
		} else {
			groupView.FinishInit(true);
		}
		GroupListView target = GetDataView() as GroupListView;
		if (target == null) {
			GetDataView().SelectValue(GetDataValue());
			return;
		}
		target.FinishInit(true);
	}
}
