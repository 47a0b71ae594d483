/*
 * Describes one hit test on an ItemListView: the item and subitem at the point, the raw flag word,
 * the group, and a coarse EventKind in Part. The constructor converts the flags into
 * ListViewHitTestLocations first and then picks Part from that result. The index and column
 * getters go from the stored item to its list view and return -1 or null when the item or subitem
 * is missing.
 */
using System;
using System.Windows.Forms;

public sealed class ListViewHitInfo
{
    public EventKind Part;

    public EventSubKind Flags;

    public GroupDescriptor Owner;

    public object Data;

    ListItem listItem;

    Payload payload;

    ListViewHitTestLocations hitLocations;

    public ListViewHitInfo(ListItem item, Payload subitem, int flags, GroupDescriptor group)
    {
        listItem = item;
        payload = subitem;
        hitLocations = ComputeHitLocations(item, flags);
        Flags = (EventSubKind)flags;
        Owner = group;
        // Only exact single values match a case; a combined value such as Image|StateImage falls
        // to the default branch and is classified by the group bits.
        switch (hitLocations)
        {
            case ListViewHitTestLocations.Image:
                Part = EventKind.Image;
                break;
            case ListViewHitTestLocations.Label:
                Part = EventKind.Text;
                break;
            case ListViewHitTestLocations.StateImage:
                Part = EventKind.CheckBox;
                break;
            default:
                // The collapse test needs every bit of LVHT_EX_GROUP_COLLAPSE and runs before the
                // broader group test, so an expander hit is not reported as a plain group hit.
                if ((Flags & EventSubKind.LVHT_EX_GROUP_COLLAPSE) == EventSubKind.LVHT_EX_GROUP_COLLAPSE)
                {
                    Part = EventKind.GroupExpander;
                    break;
                }
                if ((Flags & EventSubKind.LVHT_EX_GROUP_MINUS_FOOTER_AND_BKGRD) != 0)
                {
                    Part = EventKind.Group;
                    break;
                }
                Part = EventKind.Nothing;
                break;
        }
    }

    private static ListViewHitTestLocations ComputeHitLocations(ListItem item, int flags)
    {
        // When bit 8 is set, that bit and all bits above the low byte are cleared (247 is 255
        // without 8), then StateImage is added if there is an item or AboveClientArea if not;
        // flags 8 with an item give StateImage.
        if ((8 & flags) == 8)
        {
            return (ListViewHitTestLocations)(247 & flags) | (item == null ? ListViewHitTestLocations.AboveClientArea : ListViewHitTestLocations.StateImage);
        }
        // Otherwise the low 16 bits are used unchanged, so 0x10004 becomes 4.
        return (ListViewHitTestLocations)(flags & 65535);
    }

    public ListItem GetItem()
    {
        return listItem;
    }

    internal void SetItem(ListItem item)
    {
        listItem = item;
    }

    public Payload GetSubItem()
    {
        return payload;
    }

    internal void SetSubItem(Payload subItem)
    {
        payload = subItem;
    }

    public ListViewHitTestLocations GetHitLocations()
    {
        return hitLocations;
    }

    internal void SetHitLocations(ListViewHitTestLocations locations)
    {
        hitLocations = locations;
    }

    public ItemListView GetListView()
    {
        if (GetItem() != null)
        {
            return (ItemListView)GetItem().ListView;
        }
        return null;
    }

    public object GetItemTag()
    {
        if (GetItem() != null)
        {
            return GetItem().GetTag();
        }
        return null;
    }

    public int GetItemIndex()
    {
        if (GetItem() != null)
        {
            return GetItem().Index;
        }
        return -1;
    }

    public int GetSubItemIndex()
    {
        if (GetItem() == null || GetSubItem() == null)
        {
            return -1;
        }
        // IndexOf returns -1 when the subitem does not belong to this item.
        return GetItem().SubItems.IndexOf(GetSubItem());
    }

    public ListColumn GetColumn()
    {
        int index = GetSubItemIndex();
        if (index >= 0)
        {
            // A non-negative index implies an item exists, so GetListView returns that item's list
            // view here.
            return GetListView().GetColumn(index);
        }
        return null;
    }

    public override string ToString()
    {
        return string.Format(StringResolver.ResolveString(1755100727), Part, Flags, listItem, payload, hitLocations, Owner);
    }
}
