using System;
using System.Reflection;

internal partial class ListViewHost
{
	private static FieldInfo virtual_list_size_field;

	protected void ClearGroupState()
	{
		throw new NotImplementedException();
	}

	public object CreateBySource(object model)
	{
		throw new NotImplementedException();
	}

	public void FinishInit(bool value)
	{
		throw new NotImplementedException();
	}
}
