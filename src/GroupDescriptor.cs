using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

public sealed partial class GroupDescriptor
{
	private static PropertyInfo group_id_property;

	public GroupDescriptor(string header)
	{
		throw new NotImplementedException();
	}

	public object Tag { get; set; }

	public IComparable Header { get; set; }

	public IList<int> Indices { get; set; }

	public int Results { get; set; }

	public ListViewGroup GetGroup() { throw new NotImplementedException(); }

	public int GetStoredId() { throw new NotImplementedException(); }

	public ICollection GetGroupItems() { throw new NotImplementedException(); }

	public int GetItemCount() { throw new NotImplementedException(); }

	public void InsertInto(ListView listView) { throw new NotImplementedException(); }
}
