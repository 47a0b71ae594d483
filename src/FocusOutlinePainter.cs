/*
 * Draws a rounded outline around the cell editor's area while a list view cell is being edited.
 * The area is padded by BoundsPadding and rounded by CornerSize. A fill brush is optional. With
 * fillInterior on, the brush darkens the whole client area except the outlined shape. With it off,
 * the brush fills the shape itself.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

sealed class FocusOutlinePainter : ItemDecorator
{
    /// <summary>
    /// By default there is no fill, the border is dark blue and 2 wide, the corners are 8, and the
    /// padding is 10 horizontally and 8 vertically.
    /// </summary>
    public FocusOutlinePainter()
    {
        FillBrush = null;
        BorderPen = new Pen(Color.DarkBlue, 2.0f);
        CornerSize = 8;
        BoundsPadding = new Size(10, 8);
    }

    public FocusOutlinePainter(bool fillInterior)
    : this()
    {
        SetFillInterior(fillInterior);
    }

    private bool fillInterior;

    public bool GetFillInterior()
    {
        return fillInterior;
    }

    public void SetFillInterior(bool value)
    {
        if (fillInterior == value)
            return;

        fillInterior = value;

        // The alpha-64 black brush is created only when no brush exists. Turning the option off
        // later keeps the brush, so Paint then fills the outline's own shape.
        if (fillInterior && FillBrush == null)
        {
            FillBrush = new SolidBrush(Color.FromArgb(64, Color.Black));
        }
    }

    public override void Paint(ItemListView form, System.Drawing.Graphics g, System.Drawing.Rectangle clientRectangle)
    {
        if (!form.IsCellEditing)
            return;

        Rectangle parentSelection = form.EditorArea.Bounds;
        if (parentSelection.IsEmpty)
            return;

        // For example, a 100×20 editor area grows to 120×36.
        parentSelection.Inflate(BoundsPadding);
        GraphicsPath path = GetGraphicsPath(parentSelection, CornerSize);

        if (FillBrush != null)
        {
            if (GetFillInterior())
            {
                // The clip becomes the client area minus the outline path. The old clip is
                // restored afterwards and then disposed, because the Clip getter returns a copy.
                using (Region hlRegion = new Region(clientRectangle))
                {
                    hlRegion.Exclude(path);

                    Region oldClip = g.Clip;
                    g.Clip = hlRegion;

                    g.FillRectangle(FillBrush, clientRectangle);

                    g.Clip = oldClip;
                    oldClip.Dispose();
                }
            }
            else
            {
                g.FillPath(FillBrush, path);
            }
        }

        if (BorderPen != null)
        {
            g.DrawPath(BorderPen, path);
        }
        path.Dispose();
    }
}
