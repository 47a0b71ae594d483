/*
 * Provides a designer-visible component base and a form that hides instead of closing when the
 * user closes it, then refreshes its linked form.
 */
using System.ComponentModel;
using System.Windows.Forms;

[Browsable(true)]
[ToolboxItem(false)]
internal class ComponentBase : Component, IBlockListEntry
{
    public ComponentBase()
    {
    }
}

public partial class HideOnCloseForm : Form
{
    private BlockSource blockSource;
    private Form linkedForm;

    public HideOnCloseForm()
    {
        this.Invalidated += new InvalidateEventHandler(OnFormInvalidated);
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        if (e.CloseReason == CloseReason.UserClosing)
        {
            // Cancelling keeps the form alive for reuse. Closes for other reasons, such as
            // shutdown or an owner closing, go ahead normally.
            e.Cancel = true;
            this.Hide();
            GetLinkedForm().Refresh();
        }
        base.OnFormClosing(e);
    }
}
