/*
 * While the mouse is inside the client area, darkens everything except a padded rounded rectangle
 * around the item bounds. When no item bounds exist, tile view darkens the whole area.
 */
using System.Drawing;
using System.Windows.Forms;

sealed class HoverHighlightPainter : ItemDecorator
{
    public HoverHighlightPainter()
    {
        // A padding of -1 horizontally and 4 vertically shrinks the width by 2 and grows the
        // height by 8.
        BoundsPadding = new Size(-1, 4);
        CornerSize = 8;
        FillBrush = new SolidBrush(Color.FromArgb(72, Color.Black));
    }

    public override void Paint(ItemListView form, Graphics g, Rectangle clientRectangle)
    {
        // Cursor.Position is in screen coordinates, so it is converted to client coordinates
        // before the test.
        if (!clientRectangle.Contains(form.PointToClient(Cursor.Position)))
            return;

        Rectangle selection = GetItemBounds();
        if (selection.IsEmpty)
        {
            if (form.View == View.Tile)
                g.FillRectangle(FillBrush, clientRectangle);

            return;
        }

        using (Region hlRegion = new Region(clientRectangle))
        {
            selection.Inflate(BoundsPadding);
            using (System.Drawing.Drawing2D.GraphicsPath path = GetGraphicsPath(selection, CornerSize))
                hlRegion.Exclude(path);

            Region oldClip = g.Clip;
            g.Clip = hlRegion;

            g.FillRectangle(FillBrush, clientRectangle);

            g.Clip = oldClip;
            oldClip.Dispose();
        }

    }

}
