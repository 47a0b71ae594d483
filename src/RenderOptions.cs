using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

public class RenderOptions
{
	private IEnumerable<int> codePoints;
	public Color ForeColor;
	public Color BackColor;
	public string FontFamily;
	public string CharSet;
	public string OutputDirectory;
	public int FontSize;
	public Size ImageSize;
	public Point ImageOffset;
	public byte Contrast;
	public bool Antialias;
	public bool UseTransparent;
	public bool UseFontFallback;
	public ImageFormat ImageFormat;
	public PixelFormat PixelFormat;
	public IEnumerable<int> GetCodePoints() { return this.codePoints; }
	public void SetCodePoints(IEnumerable<int> codePoints) { this.codePoints = codePoints; }
}
