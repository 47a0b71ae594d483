/*
 * Splits the objects of a sort state's data source into groups by the primary column's group key,
 * orders each group's members with a column comparer, and turns each group into a descriptor with
 * header text, member indices and a count. The groups may then be sorted, and itemGroups maps each
 * item index to the position of its group in the returned list. BuildGroups must run before
 * GetGroupOf, which reads that map. GetGroupItem and IndexOfItem translate between a position
 * inside a group and an item index through the group's Indices.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>Builds list view groups from the items of a list view.</summary>
internal sealed partial class GroupingBuilder : ResultAssistant
{
	private List<int> itemGroups;

	public GroupingBuilder()
	{
	}

	/// <summary>Takes the items of the list view described by the sort state and groups them.</summary>
	/// <param name="search">The sort state.</param>
	/// <returns>A collection of groups.</returns>
	public override IList<GroupDescriptor> BuildGroups(ListViewSortState search)
	{
	    Converter<object, int> converter = null;
	    SourceHolder holder = new SourceHolder();
	    holder.source = search.GetDataSource();
	    int itemCount = 0;
	    // Collects members per group key; a key's list is created on its first object, so each
	    // list keeps source order until the sort below.
	    QMarkSafeDictionary<object, List<object>> dictionary = new QMarkSafeDictionary<object, List<object>>();
	    foreach (object current in ((ItemListView) holder.source).GetObjects())
	    {
			object item = search.GetPrimaryColumn().GetGroupKey(current);
	        if (!dictionary.ContainsKey(item))
	            dictionary.Add(item, new List<object>());
            dictionary[item].Add(current);
            itemCount++;
	    }
	    // When sorting by the first column, the first data column is used instead of the secondary column.
	    ListColumn column = search.GetSortByFirstColumn() ? search.GetDataSource().GetColumn(0) : search.GetSecondaryColumn();
        IComparer<object> comparer = new ColumnComparer(column, search.GetSecondarySortOrder(), search.GetTertiaryColumn(), search.GetTertiarySortOrder());
	    foreach (object groupKey in dictionary.Keys)
	        dictionary[groupKey].Sort(comparer);
	    List<GroupDescriptor> groups = new List<GroupDescriptor>();
	    foreach (object groupKey in dictionary.Keys)
	    {
            string key = search.GetPrimaryColumn().GetGroupText(groupKey);
            int count;
            // Header text is formatted only when label text is set, and a one-member group uses
            // the hint text instead; with format {0} ({1}), key A and 3 members the header becomes
            // A (3).
            if (!string.IsNullOrEmpty(search.GetLabelText()))
            {
                count = dictionary[groupKey].Count;
                string format = count == 1 ? search.GetHintText() : search.GetLabelText();
                try
                {
                    key = string.Format(format, key, count);
                }
                catch (FormatException)
                {
                    // A malformed format does not abort grouping; the header becomes a resolved
                    // prefix followed by the raw format.
                    key = StringResolver.ResolveString(1755102670) + format;
                }
            }
            GroupDescriptor listViewGroup = new GroupDescriptor(key);
            listViewGroup.Tag = holder.source.GetGroupTag();
            listViewGroup.Tag = groupKey;
            listViewGroup.Header = groupKey as IComparable;
            List<object> items = dictionary[groupKey];
            if (converter == null)
                converter = new Converter<object, int>(holder.IndexOf);
            // Each group keeps the indices of its items, in the sorted item order.
            listViewGroup.Indices = items.ConvertAll<int>(converter);
            listViewGroup.Results = dictionary[groupKey].Count;
            if (search.GetPrimaryColumn().GetGroupInitializer() != null)
                search.GetPrimaryColumn().GetGroupInitializer()(listViewGroup, search);
            groups.Add(listViewGroup);
	    }
        // A primary comparer from the sort state takes precedence; otherwise groups are ordered by
        // header in the primary sort order.
        if (search.GetPrimarySortOrder() != SortOrder.None)
            groups.Sort(search.GetPrimaryComparer() ?? new GroupHeaderComparer(search.GetPrimarySortOrder()));
        // Filled after the group sort so the stored positions match the returned list; groups
        // [{2,0},{1}] give itemGroups [0,1,0].
        this.itemGroups = new List<int>(itemCount);
        this.itemGroups.AddRange(new int[itemCount]);
        for (int i = 0; i < groups.Count; i++)
        {
            foreach (int index in groups[i].Indices)
            {
                this.itemGroups[index] = i;
            }
        }
        return groups;
	}

	public override int GetGroupItem(GroupDescriptor group, int index)
	{
		return (int) group.Indices[index];
	}

	public override int GetGroupOf(int itemIndex)
	{
		return this.itemGroups[itemIndex];
	}

	public override int IndexOfItem(GroupDescriptor group, int itemsGroupIndex)
	{
		return group.Indices.IndexOf(itemsGroupIndex);
	}

	private sealed partial class SourceHolder
	{
		public IResultSource source;

		public SourceHolder()
		{
		}
	}
}
