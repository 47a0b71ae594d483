/*
 * Creates a GDI font from a face name, height and antialiasing choice. It keeps the LogFont it was
 * built from so callers can read back its face name, character set and quality, and it exposes the
 * native font handle. The handle is deleted at most once, either by Dispose or, if Dispose is
 * never called, by the finalizer.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using HanziSearcher.GdiSharp;

// A simple wrapper around LogFont which registers the font with GDI.
internal sealed class FontHandle : IDisposable
{
	private HandleRef hfont;
	private LogFont logFont;
	private bool disposed;

	public FontHandle( string fontName, int height, bool antialiased )
	{
		LogFont logFont = new LogFont();

		logFont.Height = height;
		logFont.CharSet = FontCharSet.Ansi;

		if( antialiased )
		{
			logFont.OutPrecision = FontPrecision.Character;
			logFont.Quality = FontQuality.Antialiased;
		}
		else
		{
			logFont.OutPrecision = FontPrecision.Raster;
			logFont.Quality = FontQuality.NonAntialiased;				
		}

		logFont.FaceName = fontName;

		hfont = new HandleRef( null, NativeGdi.CreateFontIndirect( logFont ) );

		// The LogFont stored here is what GetFaceName, GetCharSet and GetQuality read from.
		this.logFont = logFont;
	}
	
	public string GetFaceName()
	{
		return logFont.FaceName;
	}

	public FontCharSet GetCharSet()
	{
		return logFont.CharSet;
	}

	public FontQuality GetQuality()
	{
		return logFont.Quality;
	}

	public IntPtr GetHandle()
	{
		return hfont.Handle;
	}

	~FontHandle()
	{
		ReleaseHandle( false );
	}

	protected void ReleaseHandle( bool disposing )
	{
		// The disposed flag turns every later call into a no-op, so repeated Dispose calls, or
		// Dispose followed by finalization, delete the font only once.
		if ( !disposed )
		{
			// Dispose unmanaged resources here
			if ( hfont.Handle != IntPtr.Zero )
			{
				NativeGdi.DeleteObject( hfont );
				hfont = new HandleRef();
			}
		}
		disposed = true;
	}

	public void Dispose()
	{
		ReleaseHandle( true );
		// The handle is already released here, so the finalizer has nothing left to free.
		GC.SuppressFinalize (this);
	} 
}
