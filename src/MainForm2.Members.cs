/*
 * Two nested-type helpers: a batch counts as non-empty only when Items is non-null and has
 * elements; an entry reports its count.
 */
using System;

public sealed partial class MainForm2
{
	private sealed partial class ItemBatch
	{
		public bool HasItems() { return this.Items != null && this.Items.Length > 0; }
	}

	private sealed partial class CountedEntry
	{
		public int Count() { return this.count; }
	}
}
