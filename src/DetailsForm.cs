/*
 * Shows the header details of the dictionary held by an AppContext, which must be set with
 * SetContext before the form loads, because OnFormLoad calls GetContext() with no null check.
 * OnFormLoad copies header fields into read-only boxes and loads the header icon. It also fills
 * the keyword combo, binds field definitions to the grouped list and removes each tab whose data
 * is empty or absent. The keyword tab builds its WebBrowser only on first selection. Picking a
 * combo entry then navigates it, and each loaded document gets a style sheet attached. Menu items
 * and the auto-index box write changes back to the field objects or the context.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

public sealed partial class DetailsForm : Form
{
    private System.ComponentModel.IContainer components;
    private TabPage hdxTabPage;
    private PictureBox picDictionary;

    private ItemListView hdxSearchResultsListView;

    private ListColumn columnHeaderTranslation;
    private ListColumn columnHeaderHanzi;

    private ListColumn columnHeaderPinyin;

    private TabControl tabControl;

    private TabPage tabPageJyutpingHanjaHangulPinyin;
    private Label label7;

    private ItemListView cdtjListView;

    private ListColumn cdtjColumnHeaderHanzi;

    private ListColumn cdtjColumnHeaderPinyin;

    private ListColumn cdtjColumnHeaderJyutping;

    private TabPage tabPageRadicalsStroke;

    private GroupBox bushouColoursGroupBox;
    private Label bushouIndexLabel;
    private ComboBox bushouIndexComboBox;

    private TabPage tabPageDictionaries;
    private Label fieldsCountLabel;
    private Label label5;
    private Label entriesCountLabel;
    private TextBox fieldsTextBox;
    private Label label6;
    private TextBox authorsTextBox;
    private TextBox copyrightTextBox;
    private Label label4;
    private TextBox versionTextBox;
    private Label label2;
    private TextBox titleTextBox;
    private TextBox signatureTextBox;
    private Label infoLabel;
    private CheckBox autoIndexCheckBox;
    private ContextMenuStrip hdxSearchResultsContextMenuStrip;
    /// <summary>
    /// Stays null until the keyword tab is first selected, and is created at most once.
    /// </summary>
    private WebBrowser webBrowser;
    /// <summary>
    /// Set from outside through SetContext, and read by every handler below.
    /// </summary>
    private AppContext context;

    public DetailsForm()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        tabControl = new TabControl();
        tabPageDictionaries = new TabPage();
        this.infoLabel = new System.Windows.Forms.Label();
        this.autoIndexCheckBox = new System.Windows.Forms.CheckBox();
        this.fieldsCountLabel = new System.Windows.Forms.Label();
        this.label5 = new System.Windows.Forms.Label();
        this.entriesCountLabel = new System.Windows.Forms.Label();
        this.fieldsTextBox = new System.Windows.Forms.TextBox();
        this.label6 = new System.Windows.Forms.Label();
        this.authorsTextBox = new System.Windows.Forms.TextBox();
        this.copyrightTextBox = new System.Windows.Forms.TextBox();
        this.label4 = new System.Windows.Forms.Label();
        this.versionTextBox = new System.Windows.Forms.TextBox();
        this.label2 = new System.Windows.Forms.Label();
        this.titleTextBox = new System.Windows.Forms.TextBox();
        this.signatureTextBox = new System.Windows.Forms.TextBox();
        tabPageRadicalsStroke = new TabPage();
        bushouColoursGroupBox = new GroupBox();
        bushouIndexLabel = new Label();
        bushouIndexComboBox = new ComboBox();
        hdxTabPage = new TabPage();
        hdxSearchResultsListView = new ItemListView();
        columnHeaderHanzi = new ListColumn();
        columnHeaderTranslation = new ListColumn();
        columnHeaderPinyin = new ListColumn();
        hdxSearchResultsContextMenuStrip = new ContextMenuStrip(components);
        tabPageJyutpingHanjaHangulPinyin = new TabPage();
        cdtjListView = new ItemListView();
        cdtjColumnHeaderHanzi = new ListColumn();
        cdtjColumnHeaderPinyin = new ListColumn();
        cdtjColumnHeaderJyutping = new ListColumn();
        label7 = new Label();
        picDictionary = new PictureBox();
        ToolStripMenuItem contextMenuHideAll = new ToolStripMenuItem();
        ToolStripMenuItem contextMenuShowAll = new ToolStripMenuItem();
        ToolStripMenuItem contextMenuReverse = new ToolStripMenuItem();
        ToolStripMenuItem contextMenuInvert = new ToolStripMenuItem();
        tabControl.SuspendLayout();
        tabPageDictionaries.SuspendLayout();
        tabPageRadicalsStroke.SuspendLayout();
        hdxTabPage.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)hdxSearchResultsListView).BeginInit();
        hdxSearchResultsContextMenuStrip.SuspendLayout();
        tabPageJyutpingHanjaHangulPinyin.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)cdtjListView).BeginInit();
        ((System.ComponentModel.ISupportInitialize)picDictionary).BeginInit();
        SuspendLayout();
        // 
        // contextMenuHideAll
        // 
        contextMenuHideAll.Image = (Image)ImageResources.Bitmap36();
        contextMenuHideAll.Name = StringResolver.ResolveString(1755085349);
        contextMenuHideAll.Size = new Size(174, 22);
        contextMenuHideAll.Text = StringResolver.ResolveString(1755085323);
        contextMenuHideAll.ToolTipText = StringResolver.ResolveString(1755085334);
        // 
        // contextMenuShowAll
        // 
        contextMenuShowAll.Image = (Image)ImageResources.Bitmap32();
        contextMenuShowAll.Name = StringResolver.ResolveString(1755085557);
        contextMenuShowAll.Size = new Size(174, 22);
        contextMenuShowAll.Text = StringResolver.ResolveString(1755085531);
        contextMenuShowAll.ToolTipText = StringResolver.ResolveString(1755085478);
        // 
        // contextMenuReverse
        // 
        contextMenuReverse.Image = (Image)ImageResources.Bitmap29();
        contextMenuReverse.Name = StringResolver.ResolveString(1755085445);
        contextMenuReverse.Size = new Size(174, 22);
        contextMenuReverse.Text = StringResolver.ResolveString(1755085673);
        contextMenuReverse.ToolTipText = StringResolver.ResolveString(1755085646);
        contextMenuReverse.Visible = false;
        // 
        // contextMenuInvert
        // 
        contextMenuInvert.Image = (Image)ImageResources.Bitmap35();
        contextMenuInvert.Name = StringResolver.ResolveString(1755085627);
        contextMenuInvert.Size = new Size(174, 22);
        contextMenuInvert.Text = StringResolver.ResolveString(1755085583);
        contextMenuInvert.ToolTipText = StringResolver.ResolveString(1755085590);
        // 
        // tabControl
        // 
        tabControl.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                    | AnchorStyles.Left)
                    | AnchorStyles.Right;
        tabControl.Controls.Add(tabPageDictionaries);
        tabControl.Controls.Add(tabPageRadicalsStroke);
        tabControl.Controls.Add(hdxTabPage);
        tabControl.Controls.Add(tabPageJyutpingHanjaHangulPinyin);
        tabControl.Location = new Point(12, 46);
        tabControl.Name = StringResolver.ResolveString(1755085761);
        tabControl.SelectedIndex = 0;
        tabControl.Size = new Size(523, 269);
        tabControl.TabIndex = 0;
        tabControl.SelectedIndexChanged += tabControl_SelectedIndexChanged;
        // 
        // dictionariesTabPage
        // 
        this.tabPageDictionaries.Controls.Add(this.infoLabel);
        this.tabPageDictionaries.Controls.Add(this.autoIndexCheckBox);
        this.tabPageDictionaries.Controls.Add(this.fieldsCountLabel);
        this.tabPageDictionaries.Controls.Add(this.label5);
        this.tabPageDictionaries.Controls.Add(this.entriesCountLabel);
        this.tabPageDictionaries.Controls.Add(this.fieldsTextBox);
        this.tabPageDictionaries.Controls.Add(this.label6);
        this.tabPageDictionaries.Controls.Add(this.authorsTextBox);
        this.tabPageDictionaries.Controls.Add(this.copyrightTextBox);
        this.tabPageDictionaries.Controls.Add(this.label4);
        this.tabPageDictionaries.Controls.Add(this.versionTextBox);
        this.tabPageDictionaries.Controls.Add(this.label2);
        this.tabPageDictionaries.Controls.Add(this.titleTextBox);
        this.tabPageDictionaries.Controls.Add(this.signatureTextBox);
        this.tabPageDictionaries.Location = new System.Drawing.Point(4, 22);
        this.tabPageDictionaries.Name = StringResolver.ResolveString(1755085776);
        this.tabPageDictionaries.Padding = new System.Windows.Forms.Padding(3);
        this.tabPageDictionaries.Size = new System.Drawing.Size(515, 243);
        this.tabPageDictionaries.TabIndex = 0;
        this.tabPageDictionaries.Text = StringResolver.ResolveString(1755085728);
        this.tabPageDictionaries.UseVisualStyleBackColor = true;
        // 
        // infoLabel
        // 
        this.infoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.infoLabel.AutoSize = true;
        this.infoLabel.Location = new System.Drawing.Point(18, 199);
        this.infoLabel.Name = StringResolver.ResolveString(1755082102);
        this.infoLabel.Size = new System.Drawing.Size(41, 12);
        this.infoLabel.TabIndex = 12;
        this.infoLabel.Text = StringResolver.ResolveString(1755085747);
        // 
        // autoIndexCheckBox
        // 
        this.autoIndexCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.autoIndexCheckBox.AutoSize = true;
        this.autoIndexCheckBox.Location = new System.Drawing.Point(65, 200);
        this.autoIndexCheckBox.Name = StringResolver.ResolveString(1755085708);
        this.autoIndexCheckBox.Size = new System.Drawing.Size(96, 16);
        this.autoIndexCheckBox.TabIndex = 13;
        this.autoIndexCheckBox.Text = StringResolver.ResolveString(1755085716);
        this.autoIndexCheckBox.UseVisualStyleBackColor = true;
        // 
        // fieldsCountLabel
        // 
        this.fieldsCountLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.fieldsCountLabel.AutoSize = true;
        this.fieldsCountLabel.Location = new System.Drawing.Point(18, 172);
        this.fieldsCountLabel.Name = StringResolver.ResolveString(1755081866);
        this.fieldsCountLabel.Size = new System.Drawing.Size(41, 12);
        this.fieldsCountLabel.TabIndex = 10;
        this.fieldsCountLabel.Text = StringResolver.ResolveString(1755083899);
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new System.Drawing.Point(263, 36);
        this.label5.Name = StringResolver.ResolveString(1755081968);
        this.label5.Size = new System.Drawing.Size(41, 12);
        this.label5.TabIndex = 4;
        this.label5.Text = StringResolver.ResolveString(1755083892);
        // 
        // entriesCountLabel
        // 
        this.entriesCountLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.entriesCountLabel.AutoSize = true;
        this.entriesCountLabel.Location = new System.Drawing.Point(18, 145);
        this.entriesCountLabel.Name = StringResolver.ResolveString(1755081752);
        this.entriesCountLabel.Size = new System.Drawing.Size(41, 12);
        this.entriesCountLabel.TabIndex = 8;
        this.entriesCountLabel.Text = StringResolver.ResolveString(1755083841);
        // 
        // fieldsTextBox
        // 
        this.fieldsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.fieldsTextBox.Location = new System.Drawing.Point(65, 60);
        this.fieldsTextBox.Multiline = true;
        this.fieldsTextBox.Name = StringResolver.ResolveString(1755083858);
        this.fieldsTextBox.ReadOnly = true;
        this.fieldsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.fieldsTextBox.Size = new System.Drawing.Size(444, 76);
        this.fieldsTextBox.TabIndex = 7;
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Location = new System.Drawing.Point(18, 63);
        this.label6.Name = StringResolver.ResolveString(1755081766);
        this.label6.Size = new System.Drawing.Size(41, 12);
        this.label6.TabIndex = 6;
        this.label6.Text = StringResolver.ResolveString(1755083812);
        // 
        // authorsTextBox
        // 
        this.authorsTextBox.Location = new System.Drawing.Point(310, 33);
        this.authorsTextBox.Name = StringResolver.ResolveString(1755083825);
        this.authorsTextBox.ReadOnly = true;
        this.authorsTextBox.Size = new System.Drawing.Size(199, 21);
        this.authorsTextBox.TabIndex = 5;
        // 
        // copyrightTextBox
        // 
        this.copyrightTextBox.Location = new System.Drawing.Point(65, 33);
        this.copyrightTextBox.Name = StringResolver.ResolveString(1755083802);
        this.copyrightTextBox.ReadOnly = true;
        this.copyrightTextBox.Size = new System.Drawing.Size(192, 21);
        this.copyrightTextBox.TabIndex = 3;
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new System.Drawing.Point(18, 36);
        this.label4.Name = StringResolver.ResolveString(1755081794);
        this.label4.Size = new System.Drawing.Size(41, 12);
        this.label4.TabIndex = 2;
        this.label4.Text = StringResolver.ResolveString(1755084008);
        // 
        // versionTextBox
        // 
        this.versionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.versionTextBox.Location = new System.Drawing.Point(65, 6);
        this.versionTextBox.Name = StringResolver.ResolveString(1755084005);
        this.versionTextBox.ReadOnly = true;
        this.versionTextBox.Size = new System.Drawing.Size(444, 21);
        this.versionTextBox.TabIndex = 1;
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(6, 9);
        this.label2.Name = StringResolver.ResolveString(1755081838);
        this.label2.Size = new System.Drawing.Size(53, 12);
        this.label2.TabIndex = 0;
        this.label2.Text = StringResolver.ResolveString(1755083978);
        // 
        // titleTextBox
        // 
        this.titleTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.titleTextBox.Location = new System.Drawing.Point(65, 169);
        this.titleTextBox.Name = StringResolver.ResolveString(1755083973);
        this.titleTextBox.ReadOnly = true;
        this.titleTextBox.Size = new System.Drawing.Size(444, 21);
        this.titleTextBox.TabIndex = 11;
        // 
        // signatureTextBox
        // 
        this.signatureTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.signatureTextBox.Location = new System.Drawing.Point(65, 142);
        this.signatureTextBox.Name = StringResolver.ResolveString(1755083944);
        this.signatureTextBox.ReadOnly = true;
        this.signatureTextBox.Size = new System.Drawing.Size(444, 21);
        this.signatureTextBox.TabIndex = 9;
        // 
        // radicalsStrokeTabPage
        // 
        tabPageRadicalsStroke.Controls.Add(bushouColoursGroupBox);
        tabPageRadicalsStroke.Controls.Add(bushouIndexLabel);
        tabPageRadicalsStroke.Controls.Add(bushouIndexComboBox);
        tabPageRadicalsStroke.Location = new Point(4, 22);
        tabPageRadicalsStroke.Name = StringResolver.ResolveString(1755083962);
        tabPageRadicalsStroke.Padding = new Padding(3);
        tabPageRadicalsStroke.Size = new Size(515, 243);
        tabPageRadicalsStroke.TabIndex = 3;
        tabPageRadicalsStroke.Text = StringResolver.ResolveString(1755083907);
        tabPageRadicalsStroke.UseVisualStyleBackColor = true;
        // 
        // bushouColoursGroupBox
        // 
        bushouColoursGroupBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                    | AnchorStyles.Left)
                    | AnchorStyles.Right;
        bushouColoursGroupBox.Location = new Point(8, 32);
        bushouColoursGroupBox.Name = StringResolver.ResolveString(1755083934);
        bushouColoursGroupBox.Size = new Size(501, 206);
        bushouColoursGroupBox.TabIndex = 3;
        bushouColoursGroupBox.TabStop = false;
        bushouColoursGroupBox.Text = StringResolver.ResolveString(1755084152);
        // 
        // bushouIndexLabel
        // 
        bushouIndexLabel.AutoSize = true;
        bushouIndexLabel.Location = new Point(6, 9);
        bushouIndexLabel.Name = StringResolver.ResolveString(1755081936);
        bushouIndexLabel.Size = new Size(65, 12);
        bushouIndexLabel.TabIndex = 2;
        bushouIndexLabel.Text = StringResolver.ResolveString(1755084107);
        // 
        // bushouIndexComboBox
        // 
        bushouIndexComboBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
        bushouIndexComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        bushouIndexComboBox.FormattingEnabled = true;
        bushouIndexComboBox.Location = new Point(77, 6);
        bushouIndexComboBox.Name = StringResolver.ResolveString(1755084120);
        bushouIndexComboBox.Size = new Size(432, 20);
        bushouIndexComboBox.TabIndex = 1;
        bushouIndexComboBox.SelectedIndexChanged += OnKeywordSelected;
        // 
        // hdxTabPage
        // 
        hdxTabPage.Controls.Add(hdxSearchResultsListView);
        hdxTabPage.Location = new Point(4, 22);
        hdxTabPage.Name = StringResolver.ResolveString(1755084068);
        hdxTabPage.Padding = new Padding(3);
        hdxTabPage.Size = new Size(515, 243);
        hdxTabPage.TabIndex = 1;
        hdxTabPage.Text = StringResolver.ResolveString(1755084085);
        hdxTabPage.UseVisualStyleBackColor = true;
        // 
        // hdxListView
        // 
        hdxSearchResultsListView.GetListColumns().Add(columnHeaderHanzi);
        hdxSearchResultsListView.GetListColumns().Add(columnHeaderTranslation);
        hdxSearchResultsListView.GetListColumns().Add(columnHeaderPinyin);
        hdxSearchResultsListView.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                    | AnchorStyles.Left)
                    | AnchorStyles.Right;
        hdxSearchResultsListView.SetViewMode(ItemListView.ViewMode.Grouped);
        hdxSearchResultsListView.GetColumnHeaders().AddRange(new ColumnHeader[] {
        columnHeaderHanzi,
        columnHeaderTranslation,
        columnHeaderPinyin});
        hdxSearchResultsListView.ContextMenuStrip = hdxSearchResultsContextMenuStrip;
        hdxSearchResultsListView.Cursor = Cursors.Default;
        hdxSearchResultsListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
        hdxSearchResultsListView.Location = new Point(6, 6);
        hdxSearchResultsListView.Name = StringResolver.ResolveString(1755084036);
        hdxSearchResultsListView.OwnerDraw = true;
        hdxSearchResultsListView.Size = new Size(503, 232);
        hdxSearchResultsListView.TabIndex = 0;
        hdxSearchResultsListView.UseCompatibleStateImageBehavior = false;
        hdxSearchResultsListView.SetView(View.Details);
        // 
        // columnHeaderHanzi
        // 
        columnHeaderHanzi.SetCellBounds(null);
        columnHeaderHanzi.SetGroupable(false);
        columnHeaderHanzi.Text = StringResolver.ResolveString(1755084052);
        columnHeaderHanzi.SetWidth(220);
        // 
        // columnHeaderTranslation
        // 
        columnHeaderTranslation.SetCellBounds(null);
        columnHeaderTranslation.SetGroupable(false);
        columnHeaderTranslation.Text = StringResolver.ResolveString(1755084259);
        columnHeaderTranslation.SetWidth(124);
        // 
        // columnHeaderPinyin
        // 
        columnHeaderPinyin.SetCellBounds(null);
        columnHeaderPinyin.SetCheckBoxes(true);
        columnHeaderPinyin.Text = StringResolver.ResolveString(1755084274);
        columnHeaderPinyin.SetWidth(48);
        // 
        // hdxSearchResultsContextMenuStrip
        // 
        hdxSearchResultsContextMenuStrip.Items.AddRange(new ToolStripItem[] {
        contextMenuShowAll,
        contextMenuHideAll,
        contextMenuInvert,
        contextMenuReverse});
        hdxSearchResultsContextMenuStrip.Name = StringResolver.ResolveString(1755084233);
        hdxSearchResultsContextMenuStrip.Size = new Size(175, 114);
        hdxSearchResultsContextMenuStrip.ItemClicked += contextMenu_ItemClicked;
        // 
        // jyutpingHanjaHangulPinyinTabPage
        // 
        tabPageJyutpingHanjaHangulPinyin.Controls.Add(cdtjListView);
        tabPageJyutpingHanjaHangulPinyin.Location = new Point(4, 22);
        tabPageJyutpingHanjaHangulPinyin.Name = StringResolver.ResolveString(1755084242);
        tabPageJyutpingHanjaHangulPinyin.Padding = new Padding(3);
        tabPageJyutpingHanjaHangulPinyin.Size = new Size(515, 243);
        tabPageJyutpingHanjaHangulPinyin.TabIndex = 2;
        tabPageJyutpingHanjaHangulPinyin.Text = StringResolver.ResolveString(1755084198);
        tabPageJyutpingHanjaHangulPinyin.UseVisualStyleBackColor = true;
        // 
        // cdtjListView
        // 
        cdtjListView.GetListColumns().Add(cdtjColumnHeaderHanzi);
        cdtjListView.GetListColumns().Add(cdtjColumnHeaderPinyin);
        cdtjListView.GetListColumns().Add(cdtjColumnHeaderJyutping);
        cdtjListView.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                    | AnchorStyles.Left)
                    | AnchorStyles.Right;
        cdtjListView.GetColumnHeaders().AddRange(new ColumnHeader[] {
        cdtjColumnHeaderHanzi,
        cdtjColumnHeaderPinyin,
        cdtjColumnHeaderJyutping});
        cdtjListView.Cursor = Cursors.Default;
        cdtjListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
        cdtjListView.Location = new Point(6, 6);
        cdtjListView.Name = StringResolver.ResolveString(1755084211);
        cdtjListView.OwnerDraw = true;
        cdtjListView.SetShowGroups(false);
        cdtjListView.Size = new Size(503, 232);
        cdtjListView.TabIndex = 8;
        cdtjListView.UseCompatibleStateImageBehavior = false;
        cdtjListView.SetView(View.Details);
        // 
        // cdtjColumnHeaderHanzi
        // 
        cdtjColumnHeaderHanzi.SetCellBounds(null);
        cdtjColumnHeaderHanzi.SetGroupable(false);
        cdtjColumnHeaderHanzi.Text = StringResolver.ResolveString(1755084167);
        cdtjColumnHeaderHanzi.SetWidth(220);
        // 
        // cdtjColumnHeaderPinyin
        // 
        cdtjColumnHeaderPinyin.SetCellBounds(null);
        cdtjColumnHeaderPinyin.SetCheckBoxes(true);
        cdtjColumnHeaderPinyin.Text = StringResolver.ResolveString(1755084274);
        cdtjColumnHeaderPinyin.SetWidth(48);
        // 
        // cdtjColumnHeaderJyutping
        // 
        cdtjColumnHeaderJyutping.SetCellBounds(null);
        cdtjColumnHeaderJyutping.Text = StringResolver.ResolveString(1755084178);
        // 
        // label7
        // 
        label7.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
        label7.BackColor = SystemColors.InactiveCaption;
        label7.ForeColor = SystemColors.InactiveCaptionText;
        label7.Location = new Point(50, 12);
        label7.Name = StringResolver.ResolveString(1755084393);
        label7.Size = new Size(481, 32);
        label7.TabIndex = 12;
        label7.Text = StringResolver.ResolveString(1755084415);
        // 
        // picDictionary
        // 
        picDictionary.Image = (Image)ImageResources.Bitmap09();
        picDictionary.Location = new Point(12, 12);
        picDictionary.Name = StringResolver.ResolveString(1755084366);
        picDictionary.Size = new Size(32, 32);
        picDictionary.SizeMode = PictureBoxSizeMode.StretchImage;
        picDictionary.TabIndex = 11;
        picDictionary.TabStop = false;
        // 
        // DetailsForm
        // 
        AutoScaleDimensions = new SizeF(6f, 12f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(547, 330);
        Controls.Add(label7);
        Controls.Add(tabControl);
        Controls.Add(picDictionary);
        MinimumSize = new Size(555, 360);
        Name = StringResolver.ResolveString(1755084377);
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = StringResolver.ResolveString(1755084324);
        Load += OnFormLoad;

        tabControl.ResumeLayout(false);
        tabPageDictionaries.ResumeLayout(false);
        tabPageDictionaries.PerformLayout();
        tabPageRadicalsStroke.ResumeLayout(false);
        tabPageRadicalsStroke.PerformLayout();
        hdxTabPage.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)hdxSearchResultsListView).EndInit();
        hdxSearchResultsContextMenuStrip.ResumeLayout(false);
        tabPageJyutpingHanjaHangulPinyin.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)cdtjListView).EndInit();
        ((System.ComponentModel.ISupportInitialize)picDictionary).EndInit();
        ResumeLayout(false);
    }

    #endregion

    public AppContext GetContext()
    {
        return context;
    }

    public void SetContext(AppContext value)
    {
        context = value;
    }

    private void OnFormLoad(object sender, EventArgs e)
    {
        var state = new DetailsState();
        state.Owner = this;

        DictionaryFile dictionary = GetContext().GetDictionary();
        state.Item = dictionary.GetHeader();

        label7.Text = state.Item.GetName();
        // Uses the caption font's family at 18 points, so the dictionary name stands out as a
        // heading.
        label7.Font = new Font(SystemFonts.CaptionFont.FontFamily, 18f);
        versionTextBox.Text = state.Item.GetLabel();

        fieldsTextBox.Text = state.Item.GetSource();

        // Each tag goes on its own line after the source text: source "A" with tags "x" and "y"
        // gives three lines.
        foreach (string tag in state.Item.GetTags())
        {
            fieldsTextBox.AppendText(Environment.NewLine);
            fieldsTextBox.AppendText(tag);
        }

        copyrightTextBox.Text = state.Item.GetCategory();
        authorsTextBox.Text = state.Item.GetCreated();
        signatureTextBox.Text = state.Item.GetSignature();

        titleTextBox.Text = dictionary.GetFilePath();

        autoIndexCheckBox.Checked = GetContext().GetAutoIndex();
        // The handler is attached only after Checked is assigned, so loading the stored value does
        // not write it straight back to the context.
        autoIndexCheckBox.CheckedChanged += autoIndexCheckBox_CheckedChanged;

        #region title icon

        byte[] payload = GetContext().GetDictionary().GetHeader().GetPayload();

        // An empty or missing payload leaves the designer's default image in place.
        if (CollectionHelper.HasItems<byte>(payload))
        {
            // The MemoryStream is left open, because a Bitmap needs its stream for as long as the
            // image lives.
            picDictionary.Image = new Bitmap(new MemoryStream(payload));

            // This is hooked only when a payload bitmap replaced the default, so
            // DisposeHeaderImage never runs against the designer image.
            FormClosed += DisposeHeaderImage;
        }

        #endregion

        #region keywords

        // Each keyword fills one combo entry in the same order, so a combo index maps straight to
        // its keyword in OnKeywordSelected. With no keywords the whole tab is removed.
        if (state.Item.GetKeywords().Count > 0)
        {
            foreach (string keyword in state.Item.GetKeywords())
            {
                // Only the file name without its extension is shown, while OnKeywordSelected
                // navigates with the full keyword string.
                bushouIndexComboBox.Items.Add(Path.GetFileNameWithoutExtension(keyword));
            }
        }
        else
        {
            tabControl.TabPages.Remove(tabPageRadicalsStroke);
        }

        #endregion

        #region bindings

        var nameBinding = new Binding<FieldDefinition>(columnHeaderHanzi);
        nameBinding.SetGetter(field => field.GetName());
        // Rows are keyed by each field's IsVisible result.
        nameBinding.SetKeySelector(field => field.IsVisible());

        var kindBinding = new Binding<FieldDefinition>(columnHeaderTranslation);
        kindBinding.SetGetter(field => field.GetKind());

        var visibleBinding = new Binding<FieldDefinition>(columnHeaderPinyin);
        visibleBinding.SetGetter(field => field.GetVisibility());
        // The check box column writes back through this setter, so ticking a row changes that
        // field's visibility directly.
        visibleBinding.SetSetter((field, value) => field.SetVisible((bool)value));

        // Lists filter options by name on the string-table tab.
        var optionBinding = new Binding<FilterOption<bool>>(cdtjColumnHeaderHanzi);
        optionBinding.SetGetter(option => option.GetName());

        columnHeaderHanzi.SetFormatter(new FormatDelegate(state.FormatName));

        #endregion

        // The grouped list is filled and sorted by name before the empty check, so the data is
        // bound even when its tab is then removed.
        hdxSearchResultsListView.SetObjects(state.Item.GetGroups());
        hdxSearchResultsListView.SetSortColumn(columnHeaderHanzi);

        if (state.Item.GetGroups().Count == 0)
        {
            tabControl.TabPages.Remove(hdxTabPage);
        }

        // Without a string-table section that tab is dropped; otherwise it lists the context's
        // filter options.
        if (!dictionary.HasSection(ItemFlag.StringTable))
        {
            tabControl.TabPages.Remove(tabPageJyutpingHanjaHangulPinyin);
        }
        else
        {
            cdtjListView.SetObjects(GetContext().GetFilterOptions());
        }

        if (dictionary.HasSection(ItemFlag.Variant))
        {
            // A dictionary with a variant section gets a substitution applied to the window title.
            Text = Text.Replace(StringResolver.ResolveString(1755079001), StringResolver.ResolveString(1755080220));
        }
    }

    private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The webBrowser null check keeps the browser from being built again on later visits to
        // this tab.
        if (tabControl.SelectedTab == tabPageRadicalsStroke && webBrowser == null)
        {
            webBrowser = new WebBrowser();
            bushouColoursGroupBox.Controls.Add(webBrowser);
            webBrowser.Dock = DockStyle.Fill;
            webBrowser.IsWebBrowserContextMenuEnabled = false;
            webBrowser.AllowWebBrowserDrop = false;
            webBrowser.DocumentCompleted += OnDocumentCompleted;

            if (bushouIndexComboBox.Items.Count > 0)
            {
                // Selecting index 0 raises OnKeywordSelected, which navigates to the first keyword
                // document. This must come after the browser exists, because OnKeywordSelected uses
                // webBrowser without a null check.
                bushouIndexComboBox.SelectedIndex = 0;
            }
        }
    }

    private void OnDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
    {
        // Runs after each navigation, so every keyword document gets the style sheet from the
        // dictionary base directory.
        DocumentHelper.AttachStyleSheet(webBrowser.Document, DictionaryFile.BaseDirectory + StringResolver.ResolveString(1755086503));
    }

    private void OnKeywordSelected(object sender, EventArgs e)
    {
        // The header is fetched again on each selection rather than kept from OnFormLoad.
        PackageInfo info = GetContext().GetDictionary().GetHeader();

        // SelectedIndex indexes into GetKeywords(), which relies on the combo entries being added
        // in the same order in OnFormLoad.
        webBrowser.Navigate(StringResolver.ResolveString(1755084301) + info.GetName() + StringResolver.ResolveString(1755084316) + info.GetKeywords()[bushouIndexComboBox.SelectedIndex]);
    }

    private void contextMenu_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
    {
        // The strip is hidden first, so it does not stay open while the list is changed and
        // redrawn.
        hdxSearchResultsContextMenuStrip.Hide();

        string name = e.ClickedItem.Name;

        // Items without a Name match none of the cases below and are ignored.
        if (name == null)
        {
            return;
        }

        if (name == StringResolver.ResolveString(1755085557))   // show all
        {
            foreach (FieldDefinition item in hdxSearchResultsListView.GetObjects())
            {
                item.SetVisible(true);
            }

            // SetVisible changes only the field objects, so the list must be redrawn before its
            // check boxes show the new state.
            hdxSearchResultsListView.Refresh();
        }
        else if (name == StringResolver.ResolveString(1755085349))   // hide all
        {
            foreach (FieldDefinition item in hdxSearchResultsListView.GetObjects())
            {
                item.SetVisible(false);
            }

            hdxSearchResultsListView.Refresh();
        }
        else if (name == StringResolver.ResolveString(1755085627))   // invert selection
        {
            // This flips row selection only and leaves field visibility alone, so no Refresh is
            // needed.
            foreach (ListViewItem item in hdxSearchResultsListView.GetItems())
            {
                item.Selected = !item.Selected;
            }
        }
    }

    private void autoIndexCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        GetContext().SetAutoIndex(autoIndexCheckBox.Checked);
    }

    private void DisposeHeaderImage(object sender, FormClosedEventArgs e)
    {
        // Frees the bitmap built from the header payload when the form closes.
        picDictionary.Image.Dispose();
    }

    private sealed partial class DetailsState
    {
        /// <summary>
        /// The dictionary header that OnFormLoad reads from.
        /// </summary>
        public PackageInfo Item;
        public DetailsForm Owner;
    }
}
