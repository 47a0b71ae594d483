using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

sealed class FocusOutlinePainter : ItemDecorator
{
    public FocusOutlinePainter()
    {
        SelectingStyle = null;
        VirtualSelectionStyle = new Pen(Color.DarkBlue, 2.0f);
        CornerSize = 8;
        RegionOffset = new Size(10, 8);
    }

    public FocusOutlinePainter(bool showSelection)
    : this()
    {
        SetFillInterior(showSelection);
    }

    private bool isShowingSelection;

    public bool GetFillInterior()
    {
        return isShowingSelection;
    }

    /// <summary>
    /// The brush is created the first time interior fill is turned on and kept afterwards, even if
    /// the fill is turned off again.
    /// </summary>
    public void SetFillInterior(bool value)
    {
        if (isShowingSelection == value)
            return;

        isShowingSelection = value;

        if (isShowingSelection && SelectingStyle == null)
        {
            SelectingStyle = new SolidBrush(Color.FromArgb(64, Color.Black));
        }
    }

    public override void Paint(ItemListView form, System.Drawing.Graphics g, System.Drawing.Rectangle clientRectangle)
    {
        if (!form.Expanded)
            return;

        Rectangle parentSelection = form.VisualSelection.Bounds;
        if (parentSelection.IsEmpty)
            return;

        parentSelection.Inflate(RegionOffset);
        GraphicsPath path = GetGraphicsPath(parentSelection, CornerSize);

        if (SelectingStyle != null)
        {
            // With fill on, everything outside the selection outline is darkened by clipping the
            // selection out. Otherwise only the outline's interior is filled.
            if (GetFillInterior())
            {
                using (Region hlRegion = new Region(clientRectangle))
                {
                    hlRegion.Exclude(path);

                    // The previous clip is restored so that later painters are unaffected.
                    Region oldClip = g.Clip;
                    g.Clip = hlRegion;

                    g.FillRectangle(SelectingStyle, clientRectangle);

                    g.Clip = oldClip;
                    oldClip.Dispose();
                }
            }
            else
            {
                g.FillPath(SelectingStyle, path);
            }
        }

        if (VirtualSelectionStyle != null)
        {
            g.DrawPath(VirtualSelectionStyle, path);
        }
        path.Dispose();
    }
}
