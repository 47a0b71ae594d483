using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

[DesignTimeVisible(false)]
internal class GraphicsResources : ComponentBase
{
	/// <summary>
	/// Shared static drawing objects live for the whole process and must never be disposed by any
	/// user.
	/// </summary>
	internal static readonly Pen darkBluePen = new Pen(Brushes.DarkBlue, 1.5f);
	internal static readonly Pen cornflowerPen = new Pen(Brushes.CornflowerBlue, 3);
	internal static readonly Pen hotPinkPen = new Pen(Brushes.HotPink, 3);
	internal static readonly SolidBrush slateBrush = new SolidBrush(Color.DarkSlateBlue);
	internal static readonly SolidBrush lemonBrush = new SolidBrush(Color.LemonChiffon);
	internal static readonly SolidBrush mintBrush = new SolidBrush(Color.MintCream);
	internal static readonly SolidBrush lavenderBrush = new SolidBrush(Color.LavenderBlush);
	/// <summary>
	/// Centred both ways with no wrapping or clipping, so a glyph larger than its cell still draws
	/// whole.
	/// </summary>
	internal static readonly StringFormat centeredFormat =
		new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center,
			FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip };

	Bitmap hanziPicture, hanziPictureNorm, hanziPictureInv;
	Font hanziFont;
	int currentZoom;
	List<FilterOption<bool>> activeFilters;
	GlyphSource settings;

	public GraphicsResources(GlyphSource settings)
	{
		this.settings = settings;
	}

	/// <summary>
	/// The bitmaps and font are released regardless of the disposing flag; shared static pens and
	/// brushes are left alone.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (hanziPicture != null)  hanziPicture.Dispose();
		if (hanziPictureNorm != null) hanziPictureNorm.Dispose();
		if (hanziPictureInv != null) hanziPictureInv.Dispose();
		if (hanziFont != null) hanziFont.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>
	/// The character lists the user chose to mark; the menus add and remove them.
	/// </summary>
	public List<FilterOption<bool>> GetActiveFilters()
	{
		if (activeFilters == null)
			activeFilters = new List<FilterOption<bool>>();
		return activeFilters;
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
			float size = zoom * 0.75f * settings.GetFontSize() / 100;
			hanziFont = new Font(settings.GetFontName() ?? FontFamily.GenericSansSerif.Name, size, GraphicsUnit.Pixel);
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
