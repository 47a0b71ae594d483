using System;
using System.ComponentModel;
using System.Windows.Forms;

// Keeps a DispatcherOwner in step with the list behind a currency manager.
internal partial class ListChangeDispatcher
{
	private readonly DispatcherOwner owner;
	private readonly CurrencyManager currencyManager;

	public ListChangeDispatcher(DispatcherOwner owner, CurrencyManager currencyManager)
	{
		this.owner = owner;
		this.currencyManager = currencyManager;
		currencyManager.ListChanged += OnListChanged;
	}

	public void Dispose()
	{
		currencyManager.ListChanged -= OnListChanged;
	}

	protected CurrencyManager GetCurrencyManager()
	{
		return currencyManager;
	}

	protected DispatcherOwner GetOwner()
	{
		return owner;
	}

	// The owner is refilled from the list; notifications raised while it is refilled are dropped.
	private void Reload()
	{
		owner.SetUpdating(true);
		try
		{
			owner.SetObjects(currencyManager.List);
		}
		finally
		{
			owner.SetUpdating(false);
		}
	}

	protected virtual void OnReset(ListChangedEventArgs e) { Reload(); }

	protected virtual void OnItemChanged(ListChangedEventArgs e) { owner.RefreshView(); }

	protected virtual void OnItemAdded(ListChangedEventArgs e) { Reload(); }

	protected virtual void OnItemDeleted(ListChangedEventArgs e) { Reload(); }

	protected virtual void OnItemMoved(ListChangedEventArgs e) { Reload(); }

	protected virtual void OnSchemaChanged(ListChangedEventArgs e) { Reload(); }
}
