using System;

public sealed partial class MainForm2
{
	private sealed partial class ItemBatch
	{
		public bool HasItems() { throw new NotImplementedException(); }
	}

	private sealed partial class CountedEntry
	{
		public int Count() { return this.count; }
	}
}
