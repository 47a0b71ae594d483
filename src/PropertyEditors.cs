/*
 * Value editors for properties: two dropdowns that list labelled values and two whole-number spin
 * boxes with typed get and set methods. The dropdowns fill their lists with LabeledValue items,
 * whose ToString supplies the text each row shows.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

// Dropdown list value with its display text
sealed class LabeledValue {
	private readonly string displayText;
	private readonly object value;
	public LabeledValue(object val, string displayText) {
		value = val;
		this.displayText = displayText;
	}
	/// <summary>
	/// Returns the wrapped value as object; callers cast it back to the enum or bool it was built
	/// from.
	/// </summary>
	public object GetValue() {
		return value;
	}

	public override string ToString() {
		return displayText;
	}
}
// Enum values editor for property
[System.ComponentModel.ToolboxItem(false)]
sealed class EnumComboBox : ComboBox {
	public EnumComboBox(System.Type type) {
		DropDownStyle = ComboBoxStyle.DropDownList;
		ValueMember = "Tag";
		System.Collections.ArrayList ret = new System.Collections.ArrayList();
		// One item per enum value, in the order Enum.GetValues returns them, labelled with the
		// member name.
		foreach (object i in Enum.GetValues(type)) ret.Add(new LabeledValue(i, Enum.GetName(type, i)));
		DataSource = ret;
	}
}
// Integer editor for property
[System.ComponentModel.ToolboxItem(false)]
sealed class IntegerUpDown : NumericUpDown {
	public IntegerUpDown() {
		DecimalPlaces = 0;
		// Seven-digit values either side of zero, so every allowed value fits an int.
		Minimum = -9999999;
		Maximum = 9999999;
	}
	public int GetIntValue() {
		// decimal.ToInt32 truncates toward zero, and the range keeps the result inside int.
		return decimal.ToInt32(Value);
	}
	public void SetIntValue(int value) {
		// The NumericUpDown Value setter throws ArgumentOutOfRangeException for values outside
		// Minimum..Maximum.
		this.Value = value;
	}
}
// bool editor for property
[System.ComponentModel.ToolboxItem(false)]
sealed class BooleanComboBox : ComboBox {
	public BooleanComboBox() {
		DropDownStyle = ComboBoxStyle.DropDownList;
		ValueMember = "Tag";
		System.Collections.ArrayList ret = new System.Collections.ArrayList();
		// FALSE is added first, so it is the first row of the list.
		ret.Add(new LabeledValue(false, "FALSE"));
		ret.Add(new LabeledValue(true, "TRUE"));
		DataSource = ret;
	}
}
// Unsigned integer editor for property
[System.ComponentModel.ToolboxItem(false)]
sealed class UnsignedUpDown : NumericUpDown {
	public UnsignedUpDown() {
		DecimalPlaces = 0;
		Minimum = 0;
		Maximum = 9999999;
	}
	public uint GetUnsignedValue() {
		return decimal.ToUInt32(Value);
	}
	public void SetUnsignedValue(uint value) {
		// Values above 9999999 are rejected by the Value setter with ArgumentOutOfRangeException.
		this.Value = value;
	}
}
