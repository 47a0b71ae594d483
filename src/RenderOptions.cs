/*
 * Settings for rendering characters as images: colours, font, size and offset, contrast,
 * antialiasing, transparency, font fallback and the code points to draw. The image and pixel
 * formats are not stored; both are worked out from CharSet each time they are read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

public class RenderOptions
{
	private IEnumerable<int> codePoints;
	public Color ForeColor = Color.Black;
	public Color BackColor = Color.White;
	public string FontFamily;
	// The export's format entry, which names the image format: PNG, GIF, or JPEG without transparency.
	public string CharSet = "ANSI";
	public string OutputDirectory;
	public int FontSize;
	public Size ImageSize = new Size(64, 64);
	public Point ImageOffset;
	public byte Contrast = 4;
	public bool Antialias = true;
	public bool UseTransparent;
	public bool UseFontFallback;
	public ImageFormat ImageFormat { get { return CharSet == "UTF16（BE）" ? ImageFormat.Jpeg : CharSet == "UTF16（LE）" ? ImageFormat.Gif : ImageFormat.Png; } }
	/// <summary>
	/// Only the JPEG case drops the alpha channel, using 24-bit RGB.
	/// </summary>
	public PixelFormat PixelFormat { get { return CharSet == "UTF16（BE）" ? PixelFormat.Format24bppRgb : PixelFormat.Format32bppArgb; } }
	public IEnumerable<int> GetCodePoints() { return this.codePoints; }
	public void SetCodePoints(IEnumerable<int> codePoints) { this.codePoints = codePoints; }
}
