/*
 * A drop-down combo box filled with the distinct texts of one column, read from no more than the
 * first 1000 rows of the list, kept sorted and autocompleted from its own items.
 */
using System;
using System.Windows.Forms;

// Combo button of word search box
[System.ComponentModel.ToolboxItem(false)]
sealed class UniqueItemComboBox : ComboBox {
	public UniqueItemComboBox(ItemListView list, ListColumn column) {
		DropDownStyle = ComboBoxStyle.DropDown;
		System.Collections.Generic.Dictionary<string, bool> strDups = new System.Collections.Generic.Dictionary<string, bool>();
		for (int i = 0; i < Math.Min(list.Count, 1000); i++) {
			string item = column.GetText(list.GetItem(i));
			if (!strDups.ContainsKey(item)) {
				Items.Add(item);
				strDups[item] = true;
			}
		}
		Sorted = true;
		AutoCompleteSource = AutoCompleteSource.ListItems;
		AutoCompleteMode = AutoCompleteMode.Append;
	}
}
