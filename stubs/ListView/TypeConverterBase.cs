// Stands in for the list-view library (a renamed ObjectListView copy): written from its callers on WinForms ListView.
using System;
using System.Collections.Generic;
using System.ComponentModel;

internal abstract class TypeConverterBase : TypeConverter
{
	public virtual object ExpandFlags(object value) { throw new NotImplementedException(); }
	public ValueConverterBase GetValueConverter() { throw new NotImplementedException(); }
	public IEnumerable<long> GetFlagValues() { throw new NotImplementedException(); }
}
