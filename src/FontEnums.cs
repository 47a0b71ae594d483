/*
 * Byte-sized and flag enumerations that mirror GDI font fields and user32 DrawText format flags.
 * LogFont uses the byte enums, and FontFamilyInfo uses the font type ones.
 */
using System;

namespace HanziSearcher.GdiSharp
{
	/// <summary>
	/// Backed by a byte so that it fits the one-byte charset field of LOGFONTW when LogFont is
	/// marshalled.
	/// </summary>
	public enum FontCharSet : byte
	{
		Ansi = 0,
		Default = 1,
		Symbol = 2,
		ShiftJis = 128,
		Hangul = 129,
		Johab = 130,
		GB2312 = 134,
		ChineseBig5 = 136,
		Greek = 161,
		Turkish = 162,
		Vietnamese = 163,
		Hebrew = 177,
		Arabic = 178,
		Baltic = 186,
		Russian = 204,
		Thai = 222,
		EastEurope = 238,
		Oem = 255
	}

	public enum FontPrecision : byte
	{
		Default = 0,
		String = 1,
		Character = 2,
		Stroke = 3,
		TrueType = 4,
		Device = 5,
		Raster = 6,
		TrueTypeOnly = 7,
		Outline = 8,
		ScreenOutline = 9,
		PostScriptOnly = 10
	}

	public enum FontQuality : byte
	{
		Default = 0,
		Draft = 1,
		Proof = 2,
		NonAntialiased = 3,
		Antialiased = 4,
		ClearType = 5,
		ClearTypeNatural = 6
	}

	// The FontType argument of EnumFontFamExProc.
	[Flags]
	public enum FontTypeFlags
	{
		Raster = 1,
		Device = 2,
		TrueType = 4
	}

	/// <summary>
	/// This holds a single kind, not flags. FontFamilyInfo.GetFontType reduces the flags to one of
	/// these values.
	/// </summary>
	public enum FontType
	{
		Raster = 1,
		Device = 2,
		TrueType = 4
	}

	// The DT_* format flags of user32 DrawText.
	[Flags]
	public enum DrawTextFlags
	{
		/// <summary>
		/// Top and Left are both zero, so they are the defaults. A bitwise AND cannot detect them;
		/// they mean only that Bottom, VerticalCenter, Center and Right are unset.
		/// </summary>
		Top = 0x0,
		Left = 0x0,
		Center = 0x1,
		Right = 0x2,
		VerticalCenter = 0x4,
		Bottom = 0x8,
		WordBreak = 0x10,
		SingleLine = 0x20,
		ExpandTabs = 0x40,
		TabStop = 0x80,
		NoClip = 0x100,
		ExternalLeading = 0x200,
		CalcRect = 0x400,
		NoPrefix = 0x800,
		Internal = 0x1000,
		EditControl = 0x2000,
		PathEllipsis = 0x4000,
		EndEllipsis = 0x8000,
		ModifyString = 0x10000,
		RtlReading = 0x20000,
		WordEllipsis = 0x40000
	}
}
