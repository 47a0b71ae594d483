using System;

internal sealed partial class DispatcherOwner
{
	private ListChangeDispatcher dispatcher;

	public bool IsUpdating()
	{
		throw new NotImplementedException();
	}
}
