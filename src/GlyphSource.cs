using System;
using System.Collections.Generic;
using System.Drawing;
using Dict;

public class GlyphSource
{
	private bool hidePinyin;
	private SortMode sortMode;
	private Color backColor;
	private int fontSize;
	private string fontName;
	public GlyphSource() { }
	public bool GetHidePinyin() { return this.hidePinyin; }
	public void SetHidePinyin(bool v) { this.hidePinyin = v; }
	public SortMode GetSortMode() { return this.sortMode; }
	public void SetSortMode(SortMode m) { this.sortMode = m; }
	public string GetBackgroundImage() { throw new NotImplementedException(); }
	public Color GetBackgroundColor() { throw new NotImplementedException(); }
	public Color GetBackColor() { return this.backColor; }
	public void SetBackColor(Color c) { this.backColor = c; }
	public int GetFontSize() { return this.fontSize; }
	public void SetFontSize(int v) { this.fontSize = v; }
	public string GetFontName() { return this.fontName; }
	public void SetFontName(string v) { this.fontName = v; }
	public TextStyle2 GetBlockStyle(UnihanBlock block) { throw new NotImplementedException(); }
	public IList<TextStyle2> GetStyles() { throw new NotImplementedException(); }
	public void ResetStyles() { throw new NotImplementedException(); }
}
