/*
 * Tracks whether an update is running; only code in this assembly can set it.
 */
using System;

internal sealed partial class DispatcherOwner
{
	private ListChangeDispatcher dispatcher;
	private bool updating;

	public bool IsUpdating()
	{
		return updating;
	}

	internal void SetUpdating(bool value)
	{
		updating = value;
	}
}
