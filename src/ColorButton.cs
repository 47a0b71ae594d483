/*
 * A button whose image is a 14x14 bitmap swatch of a chosen color. A click opens a color dialog
 * seeded from the swatch. Only an OK result repaints the swatch and raises Click.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class ColorButton : Button
{
	IContainer components;

	public ColorButton()
		: base()
	{
		this.InitializeComponent();

		// The 14x14 swatch starts blank until a color is set; GetSwatchColor reads from it, so Image
		// must stay a Bitmap.
		this.Image = new Bitmap( 14, 14 );

		this.TextImageRelation = TextImageRelation.ImageBeforeText;
	}

	public Color GetSwatchColor()
	{
		// Pixel (1,1) is the first pixel inside the one-pixel border that SetImage paints.
		return ( this.Image as Bitmap ).GetPixel( 1, 1 );
	}

	public void SetSwatchColor( Color value )
	{
		this.SetImage( value );
	}

	private void SetImage( Color color )
	{
		Bitmap bmp = this.Image as Bitmap;

		using (Graphics g = Graphics.FromImage( bmp ))
		using (SolidBrush b = new SolidBrush( color ))
		{
			// The outline covers the outer edge; the fill paints the 12x12 interior from (1,1).
			g.DrawRectangle( Pens.DarkGray, 0, 0, bmp.Width - 1, bmp.Height - 1 );
			g.FillRectangle( b, 1, 1, bmp.Width - 2, bmp.Height - 2 );
		}
	}

	protected override void OnClick( EventArgs e )
	{
		ColorDialog cd = new ColorDialog {FullOpen = true, Color = this.GetSwatchColor()};

		using (cd)
		if (cd.ShowDialog() == DialogResult.OK)
		{
			this.SetSwatchColor( cd.Color );

			// Click subscribers see only confirmed picks, never cancelled ones.
			base.OnClick( e );
		}
	}

	protected override void Dispose( bool disposing )
	{
		if (disposing && ( this.components != null ))
		{
			this.components.Dispose();
		}

		base.Dispose( disposing );
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
	}
}
