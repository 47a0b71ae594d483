/*
 * A managed mirror of Win32 LOGFONTW for interop, laid out sequentially with Unicode strings.
 */
using System.Runtime.InteropServices;

namespace HanziSearcher.GdiSharp
{
	// Win32 LOGFONTW.
	[StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
	public class LogFont
	{
		public int Height;
		public int Width;
		public int Escapement;
		public int Orientation;
		public int Weight;
		public byte Italic;
		public byte Underline;
		public byte StrikeOut;
		public FontCharSet CharSet;
		public FontPrecision OutPrecision;
		public byte ClipPrecision;
		public FontQuality Quality;
		public byte PitchAndFamily;
		/// <summary>
		/// Marshalled as a fixed 32-character buffer, so longer face names are cut off.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string FaceName;
	}
}
