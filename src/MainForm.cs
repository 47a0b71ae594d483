/*
 * Declares the main window. Its fields hold the designer-built controls: text boxes, buttons,
 * toolbar items, context menus, a web browser, tabs, numeric inputs, check boxes and a result list
 * with its columns. They also hold per-form state and a set of lookup objects kept as statics,
 * shared by every instance. The constructor sets the window title from a resolved string and then
 * builds the controls. Dispose releases the designer's component container before the base form
 * cleans up.
 */
using System.Collections.Generic;
using System.Windows.Forms;

public sealed partial class MainForm : Form
{
    private System.ComponentModel.IContainer components;
    private TextBox textBox1;
    private Button button1;
    private TextBox textBox2;
    private TextBox textBox3;
    private ToolStrip toolStrip1;
    private TextBox textBox4;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripSplitButton toolStripSplitButton1;
    private ToolStripSplitButton toolStripSplitButton2;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripLabel toolStripLabel1;
    private ContextMenuStrip contextMenuStrip1;
    private WebBrowser webBrowser1;
    private ContextMenuStrip contextMenuStrip2;
    private Button button2;
    private Button button3;
    private TabControl tabControl1;
    private TabPage tabPage1;
    private TabPage tabPage2;
    private TextBox textBox5;
    private ToolStripDropDownButton toolStripDropDownButton1;
    private ToolStripDropDownButton toolStripDropDownButton2;
    private ToolStripSeparator toolStripSeparator3;
    private ResultListView resultListView;
    private ListColumn listColumn1;
    private ListColumn listColumn2;
    private ToolStripSplitButton toolStripSplitButton3;
    private CheckBox checkBox1;
    private CheckBox checkBox2;
    private NumericUpDown numericUpDown1;
    private NumericUpDown numericUpDown2;
    private CheckBox checkBox3;
    private CheckBox checkBox4;
    private Label label1;
    private TextBox textBox6;
    private ListColumn listColumn3;
    private ImageList imageList1;
    private ContextMenuStrip contextMenuStrip3;
    private NumericUpDown numericUpDown3;
    private NumericUpDown numericUpDown4;
    private ListColumn listColumn4;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripSeparator toolStripSeparator5;
    private ToolStripMenuItem toolStripMenuItem1;
    private Dictionary<string, Pair<string, string>> entryCache;
    private bool stateFlag;
    private string currentText;
    private BlockSource blockSource;
    /// <summary>
    /// Static fields belong to the class rather than to one form, so every open MainForm sees the
    /// same values.
    /// </summary>
    private static Pair<string, string> defaultEntry;
    private static LookupProvider lookupProvider1;
    private static TokenResolver lookupService;
    private static LookupProvider lookupProvider2;
    private static LookupProvider lookupProvider3;
    private static LookupProvider lookupProvider4;
    /// <summary>
    /// These initializers run for each new form before the constructor body, so the lock object,
    /// timer and form list already exist when InitializeComponent runs.
    /// </summary>
    private object syncRoot = new object();
    private Timer timer = new Timer();
    private List<Form> openForms = new List<Form>();

    public MainForm()
    {
        // The title is set before InitializeComponent, so any Text value assigned in the designer
        // code replaces it.
        this.Text = StringResolver.ResolveString(1755085891);
        this.InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        // The container is released only on an explicit Dispose, not from a finalizer, and is
        // skipped when the designer created none.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
