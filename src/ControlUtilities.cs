using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using HanziSearcher.GdiSharp;

[DesignTimeVisible(false)]
internal partial class GraphicsResources : ComponentBase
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
    List<FilterOption<bool>> zoomMask;
    GlyphSource host;

    public GraphicsResources(GlyphSource h)
    {
        host = h;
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
}

[Export]
internal static class GdiPainter
{
    [Export]
    internal static void DrawTextInRect(IDeviceContext gr, FontHandle set, String str, Rectangle rect)
    {
        DrawTextInRectWithOptions(gr, set, str, Color.Black, rect, DrawTextFlags.VerticalCenter | DrawTextFlags.NoClip);
    }

    [Export]
    internal static void DrawTextInRectWithOptions(IDeviceContext gr, FontHandle set, String str, Color fore, Rectangle rect, DrawTextFlags flags)
    {
        // GetHdc locks the device context; no managed Graphics drawing may run on it until
        // ReleaseHdc in the finally block.
        IntPtr hdc = gr.GetHdc();
        var hHdc = new HandleRef(gr, hdc);
        try
        {
            // Mode 1 is transparent background, so text does not paint a box behind itself.
            NativeGdi.SetBkMode(hHdc, 1);
            NativeGdi.SetTextColor(hHdc, ToColorRef(fore));
            // The previously selected font is not restored before the context is released.
            NativeGdi.SelectObject(hHdc, set.GetHandle());
            NativeGdi.DrawTextRect(hHdc, str, rect, flags);
        }
        finally
        {
            gr.ReleaseHdc();
        }
    }

    [Export]
    internal static void DrawTextAtPoint(IDeviceContext gr, FontHandle set, String str, Point point)
    {
        DrawTextAtPointWithBackground(gr, set, str, Color.Black, Color.Transparent, point);
    }

    [Export]
    internal static void DrawTextAtPointWithBackground(IDeviceContext gr, FontHandle set, String str, Color text, Color back, Point point)
    {
        IntPtr hdc = gr.GetHdc();
        var hHdc = new HandleRef(gr, hdc);
        try
        {
            NativeGdi.SelectObject(hHdc, set.GetHandle());
            // Transparent selects transparent mode; any other colour is used as an opaque fill
            // behind the text.
            if (back == Color.Transparent) NativeGdi.SetBkMode(hHdc, 1);
            else NativeGdi.SetBkColor(hHdc, ToColorRef(back));
            NativeGdi.SetTextColor(hHdc, ToColorRef(text));
            NativeGdi.TextOutString(hHdc.Handle, point.X, point.Y, str);
        }
        finally
        {
            gr.ReleaseHdc();
        }
    }

    internal static List<FontFamilyInfo> GetFilteredItems(bool trueTypeOnly)
    {
        List<FontFamilyInfo> fonts = NativeGdi.EnumFontFamilies();
        // With the filter off, the full enumerated list is returned as is.
        if (trueTypeOnly)
            return fonts.FindAll(delegate(FontFamilyInfo s)
            { return s.GetFontType() == FontType.TrueType; });
        else return fonts;
    }

    /// <summary>
    /// Builds a GDI COLORREF laid out as 0x00BBGGRR; alpha is dropped. Example: R=0x12, G=0x34,
    /// B=0x56 gives 0x00563412.
    /// </summary>
    internal static uint ToColorRef(Color c)
    {
        return (uint)c.R | ((uint)c.G << 8) | ((uint)c.B << 16);
    }
}
