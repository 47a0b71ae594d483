/*
 * Holds one font family found by enumeration: its LogFont, its type flags, and a list of character
 * sets that starts with the LogFont's own charset.
 */
using System.Collections.Generic;

namespace HanziSearcher.GdiSharp
{
	public class FontFamilyInfo
	{
		private LogFont logFont;
		private FontTypeFlags type;
		private List<FontCharSet> charSets = new List<FontCharSet>();

		public FontFamilyInfo(LogFont logFont, FontTypeFlags type)
		{
			this.logFont = logFont;
			this.type = type;
			this.charSets.Add(logFont.CharSet);
		}

		public LogFont GetLogFont() { return this.logFont; }

		public List<FontCharSet> GetCharSets() { return this.charSets; }

		public FontType GetFontType()
		{
			// TrueType is checked first, then Device, and anything with neither is Raster. For
			// example, flags 6 (Device and TrueType) give TrueType.
			if ((this.type & FontTypeFlags.TrueType) != 0) return FontType.TrueType;
			if ((this.type & FontTypeFlags.Device) != 0) return FontType.Device;
			return FontType.Raster;
		}
	}
}
