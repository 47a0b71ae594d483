using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

// Dropdown list value with its display text
sealed class LabeledValue {
	private readonly string tag;
	private readonly object name;
	/// <summary>
	/// The display text is what ToString returns, so a combo box shows it directly.
	/// </summary>
	public LabeledValue(object val, string displayText) {
		name = val;
		tag = displayText;
	}
	public object GetValue() {
		return name;
	}

	public override string ToString() {
		return tag;
	}
}
// Enum values editor for property
[System.ComponentModel.ToolboxItem(false)]
sealed class EnumComboBox : ComboBox {
	public EnumComboBox(System.Type type) {
		DropDownStyle = ComboBoxStyle.DropDownList;
		ValueMember = "Tag";
		System.Collections.ArrayList ret = new System.Collections.ArrayList();
		// Each enum value is shown by its declared name; aliased values appear once per value
		// returned by GetValues.
		foreach (object i in Enum.GetValues(type)) ret.Add(new LabeledValue(i, Enum.GetName(type, i)));
		DataSource = ret;
	}
}
