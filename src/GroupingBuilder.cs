using System;

internal sealed partial class GroupingBuilder
{
	private sealed partial class SourceHolder
	{
		public int ResultToCodepoint(object item)
		{
			throw new NotImplementedException();
		}
	}
}
