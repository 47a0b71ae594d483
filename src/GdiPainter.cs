/*
 * Draws text on a WinForms device context with native GDI calls, either inside a rectangle or at a
 * point, and lists the installed font families. The two short entry points supply black text and
 * default settings, then call the full versions. Each full version borrows the raw device context,
 * selects the font, sets colours and background mode, draws, and hands the context back in a
 * finally block. ToColorRef turns each managed Color into the packed value GDI expects.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using HanziSearcher.GdiSharp;

[Export]
internal static class GdiPainter
{
    [Export]
    internal static void DrawTextInRect(IDeviceContext gr, FontHandle font, String str, Rectangle rect)
    {
        DrawTextInRectWithOptions(gr, font, str, Color.Black, rect, DrawTextFlags.VerticalCenter | DrawTextFlags.NoClip);
    }

    [Export]
    internal static void DrawTextInRectWithOptions(IDeviceContext gr, FontHandle font, String str, Color fore, Rectangle rect, DrawTextFlags flags)
    {
        IntPtr hdc = gr.GetHdc();
        var hHdc = new HandleRef(gr, hdc);
        try
        {
            // Mode 1 is the same mode the point-drawing method uses for a transparent back colour,
            // so the text is drawn without filling its box.
            NativeGdi.SetBkMode(hHdc, 1);
            NativeGdi.SetTextColor(hHdc, ToColorRef(fore));
            NativeGdi.SelectObject(hHdc, font.GetHandle());
            NativeGdi.DrawTextRect(hHdc, str, rect, flags);
        }
        finally
        {
            // Releasing in finally returns the context to the Graphics even if a GDI call throws,
            // so later managed drawing on it still works.
            gr.ReleaseHdc();
        }
    }

    [Export]
    internal static void DrawTextAtPoint(IDeviceContext gr, FontHandle font, String str, Point point)
    {
        DrawTextAtPointWithBackground(gr, font, str, Color.Black, Color.Transparent, point);
    }

    [Export]
    internal static void DrawTextAtPointWithBackground(IDeviceContext gr, FontHandle font, String str, Color text, Color back, Point point)
    {
        IntPtr hdc = gr.GetHdc();
        var hHdc = new HandleRef(gr, hdc);
        try
        {
            NativeGdi.SelectObject(hHdc, font.GetHandle());
            // A transparent back colour means nothing is painted behind the glyphs; any other
            // colour becomes the GDI background colour.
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
        // Only TrueType families survive the filter; otherwise the enumerated list itself is
        // returned.
        if (trueTypeOnly)
            return fonts.FindAll(delegate(FontFamilyInfo s)
            { return s.GetFontType() == FontType.TrueType; });
        else return fonts;
    }

    internal static uint ToColorRef(Color c)
    {
        // Red goes in the low byte, green in the next and blue in the third, and alpha is dropped:
        // R=0x12, G=0x34, B=0x56 gives 0x563412.
        return (uint)c.R | ((uint)c.G << 8) | ((uint)c.B << 16);
    }
}
