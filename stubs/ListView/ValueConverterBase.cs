// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
// An enum value becomes its number; other values pass unchanged.
using System;

internal class ValueConverterBase
{
	private Type enumType;

	public Type GetEnumType() { return enumType; }

	public object ConvertValue(object value)
	{
		if (!(value is Enum))
			return value;
		enumType = value.GetType();
		return Convert.ChangeType(value, Enum.GetUnderlyingType(enumType));
	}
}
