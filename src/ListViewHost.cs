/*
 * Part of a list view that gathers models and adds them as one batch, and that can detach every
 * item from its group.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

internal partial class ListViewHost
{
	private static FieldInfo virtual_list_size_field;
	private readonly ArrayList created = new ArrayList();

	protected void ClearGroupState()
	{
		foreach (ListViewItem item in Items)
		{
			item.Group = null;
		}
	}

	public object CreateBySource(object model)
	{
		// Skips models already gathered, so each model is added at most once per batch.
		if (!created.Contains(model))
		{
			created.Add(model);
		}
		return model;
	}

	public void FinishInit(bool value)
	{
		if (value && created.Count > 0)
		{
			AddItems(created.ToArray());
		}
		// Clears the list even when value is false, which discards the gathered models without
		// adding them.
		created.Clear();
	}
}
