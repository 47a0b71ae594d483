using System;
using System.Collections.Generic;
using System.Drawing;

internal partial class GraphicsResources
{
	public List<FilterOption<bool>> GetActiveFilters() { throw new NotImplementedException(); }

	public List<FilterOption<bool>> GetFilters() { throw new NotImplementedException(); }

	public List<FilterOption<bool>> Flags() { throw new NotImplementedException(); }

	public void Reload() { throw new NotImplementedException(); }

	public void Render(Graphics gr, Rectangle bounds, int codePoint) { throw new NotImplementedException(); }
}
