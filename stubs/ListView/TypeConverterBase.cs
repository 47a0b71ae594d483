// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
// The base of a converter for flags enums: the value converter gives a value's number and notes its
// enum type, whose values are then the flags.
using System;
using System.Collections.Generic;
using System.ComponentModel;

internal abstract class TypeConverterBase : TypeConverter
{
	private readonly ValueConverterBase valueConverter = new ValueConverterBase();

	public abstract object ExpandFlags(object value);

	public ValueConverterBase GetValueConverter() { return valueConverter; }

	public IEnumerable<long> GetFlagValues()
	{
		List<long> values = new List<long>();
		if (valueConverter.GetEnumType() != null)
		{
			foreach (object value in Enum.GetValues(valueConverter.GetEnumType()))
				values.Add(Convert.ToInt64(value));
		}
		return values;
	}
}
