using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using HanziSearcher.GdiSharp;


public sealed class GlyphPreview : System.Windows.Forms.UserControl
{
	private GraphicsResources renderer;
	private GlyphSource settings;

	private System.ComponentModel.IContainer components;

	int codePoint;

	public GlyphPreview()
	{
		// This call is required by the Windows.Forms Designer.
		InitializeComponent();
		components.Add( renderer );
	}

	public int GetCodePoint()
	{
		return codePoint;
	}

	/// <summary>
	/// The code point is drawn at the next paint. Setting it does not repaint.
	/// </summary>
	public void SetCodePoint( int value )
	{
		codePoint = value;
	}

	public GlyphSource GetSource()
	{
		return settings;
	}

	/// <summary>
	/// Replacing the source disposes the old renderer before building a new one. A null source
	/// leaves no renderer, so nothing is painted outside the designer.
	/// </summary>
	public void SetSource( GlyphSource value )
	{
		settings = value;
		
		if(renderer != null)
		{
			renderer.Dispose();
			renderer = null;
		}
		
		if( settings == null )
			return;

		renderer = new GraphicsResources( GetSource() );
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		// The designer uses a default source and a fixed sample code point, so the control shows a
		// glyph without a source set.
		if( DesignMode )
		{
			if( renderer == null )
				renderer = new GraphicsResources( new GlyphSource() );       
         
			renderer.Render( e.Graphics, ClientRectangle, 0x6C38 );
		}
		else if( GetSource() != null )
		{
			renderer.Render( e.Graphics, ClientRectangle, GetCodePoint() );
		}

		base.OnPaint (e);
	}

	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if ( components != null )
			{
				components.Dispose();
			}
			if ( renderer != null )
			{
				renderer.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	#region Component Designer generated code
	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	}
	#endregion
}
