using System;

internal class ElementCanvas
{
	public void AddSpecial(FilterOption<bool> option) { throw new NotImplementedException(); }
	public void AddHSkip(int position) { throw new NotImplementedException(); }
}
