using System;
using System.Collections.Generic;
using System.Drawing;

internal partial class GraphicsResources
{
	/// <summary>
	/// The character lists the user chose to mark; the menus add and remove them.
	/// </summary>
	public List<FilterOption<bool>> GetActiveFilters()
	{
		if (zoomMask == null)
			zoomMask = new List<FilterOption<bool>>();
		return zoomMask;
	}

	/// <summary>
	/// Drops the cached font, so the next draw takes the display settings' font name and size anew.
	/// </summary>
	public void Reload()
	{
		if (hanziFont != null)
			hanziFont.Dispose();
		hanziFont = null;
		currentZoom = 0;
	}

	/// <summary>
	/// Draws the glyph centred in the bounds, in the display font at the settings' size (a percent of
	/// three quarters of the shorter side), then one frame per chosen list that holds it.
	/// </summary>
	public void Render(Graphics gr, Rectangle bounds, int codePoint)
	{
		int zoom = Math.Min(bounds.Width, bounds.Height);
		if (hanziFont == null || zoom != currentZoom)
		{
			if (hanziFont != null)
				hanziFont.Dispose();
			float size = zoom * 0.75f * host.GetFontSize() / 100;
			hanziFont = new Font(host.GetFontName() ?? FontFamily.GenericSansSerif.Name, size, GraphicsUnit.Pixel);
			currentZoom = zoom;
		}
		gr.DrawString(char.ConvertFromUtf32(codePoint), hanziFont, slateBrush, bounds, centeredFormat);

		List<FilterOption<bool>> filters = GetActiveFilters();
		for (int i = 0; i < filters.Count; i++)
		{
			if (!filters[i].Matches(codePoint))
				continue;
			Rectangle frame = Rectangle.Inflate(bounds, -2 - 4 * i, -2 - 4 * i);
			gr.DrawRectangle(i % 2 == 0 ? cornflowerPen : hotPinkPen, frame);
		}
	}

	/// <summary>
	/// One tile of a list: a code point row draws its glyph, any other row the first character of
	/// its text; a selected tile is filled and framed.
	/// </summary>
	internal void DrawEntry(Graphics gr, Rectangle bounds, ListItem item)
	{
		if (item.Selected)
			gr.FillRectangle(lemonBrush, bounds);
		CodePoint point = item.GetTag() as CodePoint;
		if (point != null)
			Render(gr, bounds, point.ToInt32());
		else if (item.Text.Length > 0)
			Render(gr, bounds, char.ConvertToUtf32(item.Text, 0));
		if (item.Selected)
			gr.DrawRectangle(darkBluePen, Rectangle.Inflate(bounds, -1, -1));
	}
}
