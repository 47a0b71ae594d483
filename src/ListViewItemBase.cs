using System.Drawing;

/// <summary>Couples a list item and one of its sub-items for custom painting.</summary>
internal class ListViewItemBase : LayoutOptions, RenderOptions2
{
	private ListItem listItem;
	private Payload subItem;

	/// <summary>
	/// Both the list item and the sub-item start out null, so either bounds getter returns an empty
	/// rectangle until they are set.
	/// </summary>
	public ListViewItemBase()
	{
	}

	/// <summary>Gets or sets the list item.</summary>
	public ListItem ListItem
	{
		get
		{
			return listItem;
		}
		set
		{
			listItem = value;
		}
	}

	/// <summary>Gets or sets the sub-item.</summary>
	public Payload SubItem
	{
		get
		{
			return subItem;
		}
		set
		{
			subItem = value;
		}
	}

	/// <summary>Gets the bounds of the list item.</summary>
	/// <returns>A <see cref="Rectangle"/>; empty if there is no list item.</returns>
	public Rectangle GetItemBounds()
	{
		if (ListItem == null)
		{
			return Rectangle.Empty;
		}
		return ListItem.GetDisplayBounds();
	}

	/// <summary>Gets the bounds of the sub-item.</summary>
	/// <returns>A <see cref="Rectangle"/>; empty if there is no list item or sub-item.</returns>
	public Rectangle GetSubItemBounds()
	{
		if (ListItem == null || SubItem == null)
		{
			return Rectangle.Empty;
		}
		// Looks up the sub-item's position in the item's collection to ask for its bounds.
		return ListItem.GetSubItemBounds(ListItem.SubItems.IndexOf(SubItem));
	}

	/// <summary>Paints this item.</summary>
	/// <param name="listView">The list view.</param>
	/// <param name="graphics">The graphics.</param>
	/// <param name="bounds">The bounds.</param>
	public virtual void Paint(ItemListView listView, Graphics graphics, Rectangle bounds)
	{
	}
}
