/*
 * Defines property-bag classes for text appearance. TextStyle and StyledComponent share the font,
 * style and two-color accessors of ITextStyle, and StyledComponent adds layout and render options
 * as a designer Component. LinkStyler groups three TextStyles and a cursor, and TextAppearance
 * adds a border color and scale factor. Apart from LinkStyler, each constructor leaves fields at
 * their defaults: null font, Color.Empty, FontStyle.Regular and zero scale.
 * ExpandableObjectConverter lets a property grid expand TextStyle and TextAppearance into their
 * members.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class TextStyle : ITextStyle {
	Font fontValue;
	FontStyle styleValue;
	Color colorValue;
	Color backColorValue;
	public TextStyle() {
	}
	public Font GetFont() { return fontValue; }
	public void SetFont(Font value) { fontValue = value; }

	/// <summary>
	/// Kept apart from the Font; nothing in this class merges the two.
	/// </summary>
	public FontStyle GetFontStyle() { return styleValue; }
	public void SetFontStyle(FontStyle value) { styleValue = value; }

	public Color GetForeColor() { return colorValue; }
	public void SetForeColor(Color value) { colorValue = value; }

	public Color GetBackColor() { return backColorValue; }
	public void SetBackColor(Color value) { backColorValue = value; }
}
// Styled component with layout and render options
public sealed class StyledComponent : Component, ITextStyle {
	Font fontValue;
	FontStyle styleValue;
	Color colorValue;
	Color backColorValue;
	LayoutOptions layout;
	RenderOptions2 render;
	public StyledComponent() {
	}
	public Font GetFont() { return fontValue; }
	public void SetFont(Font value) { fontValue = value; }

	public FontStyle GetFontStyle() { return styleValue; }
	public void SetFontStyle(FontStyle value) { styleValue = value; }

	public Color GetForeColor() { return colorValue; }
	public void SetForeColor(Color value) { colorValue = value; }

	public Color GetBackColor() { return backColorValue; }
	public void SetBackColor(Color value) { backColorValue = value; }

	public LayoutOptions GetLayoutOptions() { return layout; }
	public void SetLayoutOptions(LayoutOptions value) { layout = value; }

	public RenderOptions2 GetRenderOptions() { return render; }
	public void SetRenderOptions(RenderOptions2 value) { render = value; }
}
// Link styles component
public sealed class LinkStyler : Component {
	TextStyle HyperLinkInfo;
	TextStyle HoverLinkInfo;
	TextStyle VisitedLinkInfo;
	Cursor HyperLinkCursor;
	/// <summary>
	/// Each style starts as a fresh TextStyle with one attribute set: link blue, hover underlined,
	/// visited purple. Every setter call must come before its getter, which would otherwise return
	/// null.
	/// </summary>
	public LinkStyler() {
		SetLinkStyle(new TextStyle());
		GetLinkStyle().SetForeColor(Color.Blue);
		SetHoverStyle(new TextStyle());
		GetHoverStyle().SetFontStyle(FontStyle.Underline);
		SetVisitedStyle(new TextStyle());
		GetVisitedStyle().SetForeColor(Color.Purple);
		SetLinkCursor(Cursors.Hand);
	}
	public TextStyle GetLinkStyle() { return HyperLinkInfo; }
	public void SetLinkStyle(TextStyle value) { HyperLinkInfo = value; }

	public TextStyle GetHoverStyle() { return HoverLinkInfo; }
	public void SetHoverStyle(TextStyle value) { HoverLinkInfo = value; }

	public TextStyle GetVisitedStyle() { return VisitedLinkInfo; }
	public void SetVisitedStyle(TextStyle value) { VisitedLinkInfo = value; }

	public Cursor GetLinkCursor() { return HyperLinkCursor; }
	public void SetLinkCursor(Cursor value) { HyperLinkCursor = value; }
}
// Font, colors and scale for the drawing
[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
public sealed class TextAppearance {
	Font font;
	Color foreColor;
	Color backColor;
	Color borderColor;
	/// <summary>
	/// Stays 0 after construction until SetScaleFactor is called.
	/// </summary>
	float scaleFactor;
	public TextAppearance() { }
	public Font GetFont() { return font; }
	public void SetFont(Font value) { font = value; }

	public Color GetForeColor() { return foreColor; }
	public void SetForeColor(Color value) { foreColor = value; }

	public Color GetBackColor() { return backColor; }
	public void SetBackColor(Color value) { backColor = value; }

	public Color GetBorderColor() { return borderColor; }
	public void SetBorderColor(Color value) { borderColor = value; }

	public float GetScaleFactor() { return scaleFactor; }
	public void SetScaleFactor(float value) { scaleFactor = value; }
}
