/*
 * Wraps a ListViewGroup that has a header and links the two both ways, because the group's Tag
 * points back to the descriptor. Each instance gets an id from a static counter that rises by one
 * per construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

public sealed partial class GroupDescriptor
{
	private static PropertyInfo group_id_property;
	private static int lastId;
	private ListViewGroup group;
	private int storedId;

	public GroupDescriptor(string header)
	{
		group = new ListViewGroup(header);
		group.Tag = this;
		// Uses pre-increment, so the first descriptor created gets id 1.
		storedId = ++lastId;
	}

	public object Tag { get; set; }

	public IComparable Header { get; set; }

	public IList<int> Indices { get; set; }

	public int Results { get; set; }

	public ListViewGroup GetGroup() { return group; }

	public int GetStoredId() { return storedId; }

	public ICollection GetGroupItems() { return group.Items; }

	public int GetItemCount() { return group.Items.Count; }

	public void InsertInto(ListView listView) { listView.Groups.Add(group); }
}
