/*
 * Holds the glyph display settings: pinyin visibility, sort mode, background colour and image,
 * font name and size, and one text style for each Unihan block. The constructor fills the styles,
 * so GetBlockStyle finds a style for every UnihanBlock value unless the list from GetStyles is
 * changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dict;

public class GlyphSource
{
	private bool hidePinyin;
	private SortMode sortMode;
	private Color backColor = Color.Transparent;
	/// <summary>
	/// A percentage. GraphicsResources scales three quarters of a tile's shorter side by it, so 100
	/// on a 40-pixel tile gives a 30-pixel font.
	/// </summary>
	private int fontSize = 100;
	/// <summary>
	/// Null means no font has been chosen, and GraphicsResources then falls back to the generic
	/// sans-serif family.
	/// </summary>
	private string fontName;
	private string backgroundImage;
	private List<TextStyle2> styles;
	public GlyphSource() { this.ResetStyles(); }
	public bool GetHidePinyin() { return this.hidePinyin; }
	public void SetHidePinyin(bool v) { this.hidePinyin = v; }
	public SortMode GetSortMode() { return this.sortMode; }
	public void SetSortMode(SortMode m) { this.sortMode = m; }
	public string GetBackgroundImage() { return this.backgroundImage; }
	/// <summary>
	/// Returns the same value as GetBackColor.
	/// </summary>
	public Color GetBackgroundColor() { return this.GetBackColor(); }
	public Color GetBackColor() { return this.backColor; }
	public void SetBackColor(Color c) { this.backColor = c; }
	public int GetFontSize() { return this.fontSize; }
	public void SetFontSize(int v) { this.fontSize = v; }
	public string GetFontName() { return this.fontName; }
	public void SetFontName(string v) { this.fontName = v; }

	/// <summary>
	/// Returns null when no style in the list has this block.
	/// </summary>
	public TextStyle2 GetBlockStyle(UnihanBlock block) { return this.styles.Find(style => style.GetUnihanBlock() == block); }
	public IList<TextStyle2> GetStyles() { return this.styles; }

	public void ResetStyles()
	{
		// Replaces the list instead of clearing it, so a list taken earlier from GetStyles keeps
		// its old styles.
		this.styles = new List<TextStyle2>();
		foreach (UnihanBlock block in Enum.GetValues(typeof(UnihanBlock)))
			this.styles.Add(new TextStyle2(block, string.Empty, SystemColors.WindowText));
	}
}
