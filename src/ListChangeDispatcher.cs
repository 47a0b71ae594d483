using System;
using System.ComponentModel;
using System.Windows.Forms;

internal partial class ListChangeDispatcher
{
	public void Dispose()
	{
		throw new NotImplementedException();
	}

	protected CurrencyManager GetCurrencyManager()
	{
		throw new NotImplementedException();
	}

	protected DispatcherOwner GetOwner()
	{
		throw new NotImplementedException();
	}

	protected virtual void OnReset(ListChangedEventArgs e) { throw new NotImplementedException(); }

	protected virtual void OnItemChanged(ListChangedEventArgs e) { throw new NotImplementedException(); }

	protected virtual void OnItemAdded(ListChangedEventArgs e) { throw new NotImplementedException(); }

	protected virtual void OnItemDeleted(ListChangedEventArgs e) { throw new NotImplementedException(); }

	protected virtual void OnItemMoved(ListChangedEventArgs e) { throw new NotImplementedException(); }

	protected virtual void OnSchemaChanged(ListChangedEventArgs e) { throw new NotImplementedException(); }
}
