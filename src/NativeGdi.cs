/*
 * Declares GDI, user32 and msimg32 entry points for text drawing and measuring, font creation,
 * colour and background mode, transparent copying and font enumeration, and wraps several of them
 * so callers can pass strings and managed rectangles. EnumFontFamilies passes a managed list to
 * native enumeration through a GCHandle, and EnumFontCallback uses that handle to add to the list.
 * Some wrappers call SelectObject on a caller's device context and leave the font selected
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using HanziSearcher.GdiSharp;

internal static class NativeGdi
{
    [DllImport("gdi32.dll", EntryPoint = "SelectObject")]
    internal static extern IntPtr SelectObject(HandleRef hdc, IntPtr obj);

    [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
    internal static extern bool DeleteObject(HandleRef obj);

    [DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "DrawText")]
    private static extern int DrawText(HandleRef hdc, string text, int length, ref RectangleLong rect, DrawTextFlags format);

    [DllImport("gdi32.dll", CharSet = CharSet.Auto, EntryPoint = "TextOut")]
    private static extern bool TextOut(IntPtr hdc, int x, int y, string text, int length);

    [DllImport("gdi32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetTextExtentPoint")]
    private static extern bool GetTextExtentPoint(IntPtr hdc, string text, int length, ref Size size);

    [DllImport("gdi32.dll", EntryPoint = "CreateFontIndirect")]
    internal static extern IntPtr CreateFontIndirect(LogFont logFont);

    [DllImport("msimg32.dll", EntryPoint = "TransparentBlt")]
    private static extern bool TransparentBlt(IntPtr destHdc, int destX, int destY, int destWidth, int destHeight, IntPtr sourceHdc, int sourceX, int sourceY, int sourceWidth, int sourceHeight, uint transparentColor);

    [DllImport("gdi32.dll", EntryPoint = "EnumFontFamiliesEx")]
    private static extern int EnumFontFamiliesEx(HandleRef hdc, LogFont logFont, EnumFontProc callback, IntPtr param, int flags);

    [DllImport("gdi32.dll", EntryPoint = "SetTextColor")]
    internal static extern uint SetTextColor(HandleRef hdc, uint color);

    [DllImport("gdi32.dll", EntryPoint = "SetBkColor")]
    internal static extern uint SetBkColor(HandleRef hdc, uint color);

    [DllImport("gdi32.dll", EntryPoint = "SetBkMode")]
    internal static extern uint SetBkMode(HandleRef hdc, int mode);

    internal static List<FontFamilyInfo> EnumFontFamilies()
    {
        // Graphics.FromHwnd(IntPtr.Zero) gives a screen device context to enumerate against; it is
        // released in the finally block before the Graphics is disposed.
        using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
        {
            List<FontFamilyInfo> families = new List<FontFamilyInfo>();
            // The handle lets the native callback find this list again from the IntPtr parameter,
            // and it stays allocated until enumeration returns.
            GCHandle handle = GCHandle.Alloc(families);
            HandleRef hdc = new HandleRef(null, graphics.GetHdc());
            try
            {
                LogFont logFont = new LogFont();
                // With the default charset and an empty face name, each face is reported once for
                // every charset it supports, which EnumFontCallback merges per face.
                logFont.CharSet = FontCharSet.Default;
                EnumFontFamiliesEx(hdc, logFont, EnumFontCallback, (IntPtr)handle, 0);
                return families;
            }
            finally
            {
                // The handle is freed and the device context released even if enumeration throws.
                handle.Free();
                graphics.ReleaseHdc();
            }
        }
    }

    internal static int DrawTextRect(HandleRef hdc, string text, Rectangle bounds, DrawTextFlags format)
    {
        RectangleLong rect = new RectangleLong(bounds);
        // The rectangle is passed by reference, so any change DrawText makes to it is discarded
        // here; the return value is the native result.
        return DrawText(hdc, text, text.Length, ref rect, format);
    }

    internal static bool TextOutString(IntPtr hdc, int x, int y, string text)
    {
        return TextOut(hdc, x, y, text, text.Length);
    }

    internal static bool GetTextSize(IntPtr hdc, FontHandle font, string text, ref Size size)
    {
        // Selects the font into the device context without restoring the previous object, so the
        // font stays selected after the call.
        SelectObject(new HandleRef(null, hdc), font.GetHandle());
        return GetTextExtentPoint(hdc, text, text.Length, ref size);
    }

    internal static bool CopyBitmapTransparent(IntPtr sourceHdc, IntPtr destHdc, Size size, Color transparentColor)
    {
        // Source and destination are the same size at the origin, so this copies the whole area
        // one to one and skips pixels matching the colour converted by GdiPainter.ToColorRef.
        return TransparentBlt(destHdc, 0, 0, size.Width, size.Height, sourceHdc, 0, 0, size.Width, size.Height, GdiPainter.ToColorRef(transparentColor));
    }

    private static int EnumFontCallback(IntPtr logFontPtr, IntPtr textMetric, FontTypeFlags fontType, IntPtr param)
    {
        // Recovers the list passed through param by EnumFontFamilies; returning 1 asks the
        // enumeration to continue.
        GCHandle handle = (GCHandle)param;
        List<FontFamilyInfo> families = handle.Target as List<FontFamilyInfo>;
        LogFont logFont = (LogFont)Marshal.PtrToStructure(logFontPtr, typeof(LogFont));
        foreach (FontFamilyInfo family in families)
        {
            // Face names are compared by a linear scan, so a face reported in three charsets keeps
            // one entry and later reports only add their charset to it.
            if (family.GetLogFont().FaceName == logFont.FaceName)
            {
                family.GetCharSets().Add(logFont.CharSet);
                return 1;
            }
        }
        // The first report of a face creates its entry using that report's LogFont and font type.
        families.Add(new FontFamilyInfo(logFont, fontType));
        return 1;
    }

    private delegate int EnumFontProc(IntPtr logFont, IntPtr textMetric, FontTypeFlags fontType, IntPtr param);
}
