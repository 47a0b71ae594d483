/*
 * Finds characters by the components they contain. GetSearchState parses the query text into
 * tagged code points. DoSearch looks each one up in a shape-replacement table loaded from CSV, can
 * widen it through a component map, its reverse and stroke-variant candidates, then intersects the
 * per-item sets and shows them as tiles. InitSearch, the Load handler, must run first: it reads
 * preferences before LoadAllForms consults them, builds the lookup tables, fills a second tab with
 * frequent touch characters and wires most events while the loading flag holds option handlers
 * back. Checkbox and query-text changes go through cb_CheckedChanged, which rebuilds the maps when
 * deep expansion is toggled and reruns the search when auto-search is on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// The main form for finding characters.
/// </summary>
public sealed partial class MainForm2 : HideOnCloseForm {
    IContainer components;
    CharacterListView resultsView;
    Label hanziLabel;
    TextBox querySize;
    Button searchButton;
    /// <summary>
    /// Captioned "C&amp;lear", but InitSearch attaches ClickCopy to its Click, which copies the
    /// selected results.
    /// </summary>
    Button copyButton;
    Label hanziLabel2;
    CheckBox frequentShapeReplacementsCheckBox;
    CheckBox alsoExpandSearchCheckBox;
    SearchComboBox queryBox;
    CheckBox autoSearchCheckBox;
    CheckBox expandSimplifications;
    CheckBox strokeCountDownCheck;
    TabControl formsTabControl;
    TabPage searchFormsPage;
    ToolStrip queryFormToolStrip;
    ToolStripLabel queryFormsLabel;
    ToolStripComboBox queryFormsCombo;
    ToolStripDropDownButton queryFormsDropDown;
    ContextMenuStrip queryFormsMenu;
    TabPage touchFormsPage;
    CharacterListView touchPane;
    Label touchFormsLabel;
    Label touchBigPreview;
    ListView touchFormsList;
    ColumnHeader touchPartCol;
    ImageList touchFormsImages;
    ToolStrip touchFormsBar;
    ToolStripLabel touchFormsFilterLbl;
    ToolStripComboBox touchFormsFilter;
    ToolStripButton touchFormsShowPsPh;
    /// <summary>
    /// True while InitSearch sets up controls, so that cb_CheckedChanged ignores the change events
    /// this raises.
    /// </summary>
    bool loading;
    /// <summary>
    /// Search preferences read in InitSearch; option and tab-selection changes are written back to
    /// this object.
    /// </summary>
    AppSettings prefs;
    /// <summary>
    /// Keyed by a packed tagged code point, each value lists code points. Used both for the first
    /// lookup of each query item and for the repeated widening in ExpandShapeReplacements.
    /// </summary>
    Dictionary<int, int[]> shapeReplacements;
    /// <summary>
    /// Reverse of componentMap: component id to every key whose list contains it. It also holds the
    /// synthetic cluster ids when deep expansion is on.
    /// </summary>
    Dictionary<int, List<int>> componentMapReverse;
    /// <summary>
    /// Key code point to its component ids, read from CSV. With deep expansion it also gets one
    /// synthetic cluster id per clustered key.
    /// </summary>
    Dictionary<int, int[]> componentMap;
    /// <summary>
    /// Only the keys are consulted; DoSearch skips stroke-variant candidates for these code points.
    /// </summary>
    Dictionary<int, byte> separators;

    /// <summary>
    /// The icon is set after InitializeComponent; all data loading waits for the Load event.
    /// </summary>
    public MainForm2() {
        this.InitializeComponent();
        this.Icon = UiHelper.ToIcon(ImageResources.Bitmap05());
    }

    /// <summary>
    /// Disposes the designer container, which owns queryFormsMenu and touchFormsImages, before the
    /// base form cleanup.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls and layout. queryBox TextChanged and four of the checkboxes share
    /// cb_CheckedChanged, and the form's Load runs InitSearch. The copy button's Click is left for
    /// InitSearch to attach.
    /// </summary>
    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm2));
        this.resultsView = new CharacterListView();
        this.hanziLabel = new System.Windows.Forms.Label();
        this.querySize = new System.Windows.Forms.TextBox();
        this.searchButton = new System.Windows.Forms.Button();
        this.copyButton = new System.Windows.Forms.Button();
        this.hanziLabel2 = new System.Windows.Forms.Label();
        this.frequentShapeReplacementsCheckBox = new System.Windows.Forms.CheckBox();
        this.alsoExpandSearchCheckBox = new System.Windows.Forms.CheckBox();
        this.queryBox = new SearchComboBox();
        this.autoSearchCheckBox = new System.Windows.Forms.CheckBox();
        this.expandSimplifications = new System.Windows.Forms.CheckBox();
        this.strokeCountDownCheck = new System.Windows.Forms.CheckBox();
        this.formsTabControl = new System.Windows.Forms.TabControl();
        this.searchFormsPage = new System.Windows.Forms.TabPage();
        this.queryFormToolStrip = new System.Windows.Forms.ToolStrip();
        this.queryFormsLabel = new System.Windows.Forms.ToolStripLabel();
        this.queryFormsCombo = new System.Windows.Forms.ToolStripComboBox();
        this.queryFormsDropDown = new System.Windows.Forms.ToolStripDropDownButton();
        this.queryFormsMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.touchFormsPage = new System.Windows.Forms.TabPage();
        this.touchFormsBar = new System.Windows.Forms.ToolStrip();
        this.touchFormsFilterLbl = new System.Windows.Forms.ToolStripLabel();
        this.touchFormsFilter = new System.Windows.Forms.ToolStripComboBox();
        this.touchFormsShowPsPh = new System.Windows.Forms.ToolStripButton();
        this.touchPane = new CharacterListView();
        this.touchFormsLabel = new System.Windows.Forms.Label();
        this.touchBigPreview = new System.Windows.Forms.Label();
        this.touchFormsList = new System.Windows.Forms.ListView();
        this.touchPartCol = new System.Windows.Forms.ColumnHeader();
        this.touchFormsImages = new System.Windows.Forms.ImageList(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.resultsView)).BeginInit();
        this.formsTabControl.SuspendLayout();
        this.searchFormsPage.SuspendLayout();
        this.queryFormToolStrip.SuspendLayout();
        this.touchFormsPage.SuspendLayout();
        this.touchFormsBar.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.touchPane)).BeginInit();
        this.SuspendLayout();
        // 
        // resultsView
        // 
        this.resultsView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
        this.resultsView.SetShowNames(false);
        this.resultsView.Location = new System.Drawing.Point(0, 31);
        this.resultsView.Name = "resultsView";
        this.resultsView.OwnerDraw = true;
        this.resultsView.Size = new System.Drawing.Size(427, 293);
        this.resultsView.TabIndex = 0;
        this.resultsView.TileSize = new System.Drawing.Size(64, 64);
        this.resultsView.UseCompatibleStateImageBehavior = false;
        this.resultsView.SetView(System.Windows.Forms.View.Tile);
        // 
        // label1
        // 
        this.hanziLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.hanziLabel.AutoSize = true;
        this.hanziLabel.Location = new System.Drawing.Point(525, 9);
        this.hanziLabel.Name = "hanziLabel";
        this.hanziLabel.Size = new System.Drawing.Size(41, 12);
        this.hanziLabel.TabIndex = 9;
        this.hanziLabel.Text = "Hanzi: ";
        // 
        // querySize
        // 
        this.querySize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.querySize.Location = new System.Drawing.Point(572, 6);
        this.querySize.Name = "querySize";
        this.querySize.ReadOnly = true;
        this.querySize.Size = new System.Drawing.Size(59, 21);
        this.querySize.TabIndex = 9;
        // 
        // searchButton1
        // 
        this.searchButton.Image = ImageResources.Bitmap30();
        this.searchButton.Location = new System.Drawing.Point(196, 4);
        this.searchButton.Name = "searchButton";
        this.searchButton.Size = new System.Drawing.Size(75, 23);
        this.searchButton.TabIndex = 7;
        this.searchButton.Text = "&Search";
        this.searchButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.searchButton.UseVisualStyleBackColor = true;
        this.searchButton.Click += new System.EventHandler(this.ClickSearch);
        // 
        // searchClearButton
        // 
        this.copyButton.Image = ImageResources.Bitmap07();
        this.copyButton.Location = new System.Drawing.Point(277, 4);
        this.copyButton.Name = "searchClearButton";
        this.copyButton.Size = new System.Drawing.Size(75, 23);
        this.copyButton.TabIndex = 8;
        this.copyButton.Text = "C&lear";
        this.copyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.copyButton.UseVisualStyleBackColor = true;
        // 
        // label2
        // 
        this.hanziLabel2.AutoSize = true;
        this.hanziLabel2.Location = new System.Drawing.Point(10, 17);
        this.hanziLabel2.Name = "hanziLabel2";
        this.hanziLabel2.Size = new System.Drawing.Size(65, 12);
        this.hanziLabel2.TabIndex = 0;
        this.hanziLabel2.Text = "Radicals, etc";
        // 
        // checkBox1
        // 
        this.frequentShapeReplacementsCheckBox.AutoSize = true;
        this.frequentShapeReplacementsCheckBox.Location = new System.Drawing.Point(12, 104);
        this.frequentShapeReplacementsCheckBox.Name = "checkBox1";
        this.frequentShapeReplacementsCheckBox.Size = new System.Drawing.Size(108, 16);
        this.frequentShapeReplacementsCheckBox.TabIndex = 3;
        this.frequentShapeReplacementsCheckBox.Text = "Match &radicals";
        this.frequentShapeReplacementsCheckBox.UseVisualStyleBackColor = true;
        this.frequentShapeReplacementsCheckBox.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
        // 
        // checkBox2
        // 
        this.alsoExpandSearchCheckBox.AutoSize = true;
        this.alsoExpandSearchCheckBox.Location = new System.Drawing.Point(12, 126);
        this.alsoExpandSearchCheckBox.Name = "checkBox2";
        this.alsoExpandSearchCheckBox.Size = new System.Drawing.Size(96, 16);
        this.alsoExpandSearchCheckBox.TabIndex = 4;
        this.alsoExpandSearchCheckBox.Text = "Expand &search";
        this.alsoExpandSearchCheckBox.UseVisualStyleBackColor = true;
        this.alsoExpandSearchCheckBox.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
        // 
        // queryBox1
        // 
        this.queryBox.FormattingEnabled = true;
        this.queryBox.Location = new System.Drawing.Point(12, 32);
        this.queryBox.Name = "queryBox";
        this.queryBox.Size = new System.Drawing.Size(178, 20);
        this.queryBox.TabIndex = 1;
        this.queryBox.TextChanged += new System.EventHandler(this.cb_CheckedChanged);
        // 
        // checkBox3
        // 
        this.autoSearchCheckBox.AutoSize = true;
        this.autoSearchCheckBox.Location = new System.Drawing.Point(12, 82);
        this.autoSearchCheckBox.Name = "checkBox3";
        this.autoSearchCheckBox.Size = new System.Drawing.Size(156, 16);
        this.autoSearchCheckBox.TabIndex = 2;
        this.autoSearchCheckBox.Text = "Expand with &radicals";
        this.autoSearchCheckBox.UseVisualStyleBackColor = true;
        // 
        // highIdsCheck
        // 
        this.expandSimplifications.AutoSize = true;
        this.expandSimplifications.Location = new System.Drawing.Point(12, 170);
        this.expandSimplifications.Name = "highIdsCheck";
        this.expandSimplifications.Size = new System.Drawing.Size(78, 16);
        this.expandSimplifications.TabIndex = 6;
        this.expandSimplifications.Text = "Stroke &+/-";
        this.expandSimplifications.UseVisualStyleBackColor = true;
        this.expandSimplifications.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
        // 
        // subStrokesCheck
        // 
        this.strokeCountDownCheck.AutoSize = true;
        this.strokeCountDownCheck.Location = new System.Drawing.Point(12, 148);
        this.strokeCountDownCheck.Name = "subStrokesCheck";
        this.strokeCountDownCheck.Size = new System.Drawing.Size(108, 16);
        this.strokeCountDownCheck.TabIndex = 5;
        this.strokeCountDownCheck.Text = "Stroke &+/- sub-r";
        this.strokeCountDownCheck.UseVisualStyleBackColor = true;
        this.strokeCountDownCheck.CheckedChanged += new System.EventHandler(this.cb_CheckedChanged);
        // 
        // tabControl1
        // 
        this.formsTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
        this.formsTabControl.Controls.Add(this.searchFormsPage);
        this.formsTabControl.Controls.Add(this.touchFormsPage);
        this.formsTabControl.Location = new System.Drawing.Point(196, 33);
        this.formsTabControl.Name = "formsTabControl";
        this.formsTabControl.SelectedIndex = 0;
        this.formsTabControl.Size = new System.Drawing.Size(435, 349);
        this.formsTabControl.TabIndex = 20;
        // 
        // fontsAllTabPage
        // 
        this.searchFormsPage.Controls.Add(this.queryFormToolStrip);
        this.searchFormsPage.Controls.Add(this.resultsView);
        this.searchFormsPage.Location = new System.Drawing.Point(4, 21);
        this.searchFormsPage.Name = "fontsAllTabPage";
        this.searchFormsPage.Padding = new System.Windows.Forms.Padding(3);
        this.searchFormsPage.Size = new System.Drawing.Size(427, 324);
        this.searchFormsPage.TabIndex = 0;
        this.searchFormsPage.Text = "Found";
        this.searchFormsPage.UseVisualStyleBackColor = true;
        // 
        // queryFormToolStrip
        // 
        this.queryFormToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.queryFormsLabel,
        this.queryFormsCombo,
        this.queryFormsDropDown});
        this.queryFormToolStrip.Location = new System.Drawing.Point(3, 3);
        this.queryFormToolStrip.Name = "queryFormToolStrip";
        this.queryFormToolStrip.Size = new System.Drawing.Size(421, 25);
        this.queryFormToolStrip.TabIndex = 17;
        this.queryFormToolStrip.Text = "queryFormToolStrip";
        // 
        // openingFormLabel
        // 
        this.queryFormsLabel.Name = "queryFormsLabel";
        this.queryFormsLabel.Size = new System.Drawing.Size(67, 22);
        this.queryFormsLabel.Text = "Opening:";
        // 
        // queryFormsCombo
        // 
        this.queryFormsCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.queryFormsCombo.Items.AddRange(new object[] {
        "Default Forms",
        "All Forms"});
        this.queryFormsCombo.Name = "queryFormsCombo";
        this.queryFormsCombo.Size = new System.Drawing.Size(121, 25);
        // 
        // queryFormsDropDown1
        // 
        this.queryFormsDropDown.DropDown = this.queryFormsMenu;
        this.queryFormsDropDown.Image = ImageResources.Bitmap15();
        this.queryFormsDropDown.ImageTransparentColor = Color.Magenta;
        this.queryFormsDropDown.Name = "queryFormsDropDown";
        this.queryFormsDropDown.Size = new System.Drawing.Size(84, 22);
        this.queryFormsDropDown.Text = "Also show";
        this.queryFormsMenu.ItemClicked += this.ToggleQueryFormGrouping;
        this.queryFormsDropDown.DropDownOpening += this.PopulateQueryFormGroupingsMenu;
        // 
        // queryFormsMenu
        // 
        this.queryFormsMenu.Name = "queryFormsMenu";
        this.queryFormsMenu.OwnerItem = this.queryFormsDropDown;
        this.queryFormsMenu.Size = new System.Drawing.Size(61, 4);
        // 
        // charsetTabPage
        // 
        this.touchFormsPage.Controls.Add(this.touchFormsBar);
        this.touchFormsPage.Controls.Add(this.touchFormsLabel);
        this.touchFormsPage.Controls.Add(this.touchPane);
        this.touchFormsPage.Location = new System.Drawing.Point(4, 21);
        this.touchFormsPage.Name = "charsetTabPage";
        this.touchFormsPage.Padding = new System.Windows.Forms.Padding(3);
        this.touchFormsPage.Size = new System.Drawing.Size(427, 324);
        this.touchFormsPage.TabIndex = 1;
        this.touchFormsPage.Text = "Touch Forms Charsets";
        this.touchFormsPage.UseVisualStyleBackColor = true;
        // 
        // touchFormsBar
        // 
        this.touchFormsBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.touchFormsFilterLbl,
        this.touchFormsFilter,
        this.touchFormsShowPsPh});
        this.touchFormsBar.Location = new System.Drawing.Point(3, 3);
        this.touchFormsBar.Name = "touchFormsBar";
        this.touchFormsBar.Size = new System.Drawing.Size(421, 25);
        this.touchFormsBar.TabIndex = 18;
        this.touchFormsBar.Text = "touchFormsBar";
        // 
        // touchFormsFilterLbl
        // 
        this.touchFormsFilterLbl.Name = "touchFormsFilterLbl";
        this.touchFormsFilterLbl.Size = new System.Drawing.Size(67, 22);
        this.touchFormsFilterLbl.Text = "Opening:";
        // 
        // touchFormsFilter
        // 
        this.touchFormsFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.touchFormsFilter.Items.AddRange(new object[] {
        "Default Forms",
        "All Forms",
        "Favorites"});
        this.touchFormsFilter.Name = "touchFormsFilter";
        this.touchFormsFilter.Size = new System.Drawing.Size(121, 25);
        // 
        // touchFormsShowPsPh
        // 
        this.touchFormsShowPsPh.Image = ImageResources.Bitmap19();
        this.touchFormsShowPsPh.ImageTransparentColor = Color.Magenta;
        this.touchFormsShowPsPh.Name = "touchFormsShowPsPh";
        this.touchFormsShowPsPh.Size = new System.Drawing.Size(91, 22);
        this.touchFormsShowPsPh.Text = "DID/YP Ph";
        this.touchFormsShowPsPh.Visible = false;
        // 
        // additionalStrokesLabel
        // 
        this.touchFormsLabel.AutoSize = true;
        this.touchFormsLabel.Location = new System.Drawing.Point(3, 31);
        this.touchFormsLabel.Name = "additionalStrokesLabel";
        this.touchFormsLabel.Size = new System.Drawing.Size(233, 12);
        this.touchFormsLabel.TabIndex = 2;
        this.touchFormsLabel.Text = "Touch forms in second \'Found\' tab are clickable!";
        // 
        // kTouchPane1
        // 
        this.touchPane.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
        this.touchPane.SetShowNames(false);
        this.touchPane.Location = new System.Drawing.Point(0, 46);
        this.touchPane.Name = "kTouchPane1";
        this.touchPane.OwnerDraw = true;
        this.touchPane.Size = new System.Drawing.Size(427, 278);
        this.touchPane.TabIndex = 1;
        this.touchPane.TileSize = new System.Drawing.Size(64, 64);
        this.touchPane.UseCompatibleStateImageBehavior = false;
        this.touchPane.SetView(System.Windows.Forms.View.Tile);
        // 
        // label3
        // 
        this.touchBigPreview.AutoSize = true;
        this.touchBigPreview.Location = new System.Drawing.Point(12, 189);
        this.touchBigPreview.Name = "label3";
        this.touchBigPreview.Size = new System.Drawing.Size(65, 12);
        this.touchBigPreview.TabIndex = 21;
        this.touchBigPreview.Text = "Preview";
        this.touchBigPreview.Visible = false;
        // 
        // listView1
        // 
        this.touchFormsList.CheckBoxes = true;
        this.touchFormsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.touchPartCol});
        this.touchFormsList.Location = new System.Drawing.Point(12, 204);
        this.touchFormsList.Name = "listView1";
        this.touchFormsList.ShowGroups = false;
        this.touchFormsList.Size = new System.Drawing.Size(178, 174);
        this.touchFormsList.SmallImageList = this.touchFormsImages;
        this.touchFormsList.TabIndex = 22;
        this.touchFormsList.UseCompatibleStateImageBehavior = false;
        this.touchFormsList.View = System.Windows.Forms.View.SmallIcon;
        this.touchFormsList.Visible = false;
        // 
        // columnHeader1
        // 
        this.touchPartCol.Width = 100;
        // 
        // imageList1
        // 
        this.touchFormsImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
        this.touchFormsImages.TransparentColor = System.Drawing.Color.Transparent;
        this.touchFormsImages.Images.SetKeyName(0, "stroke_hn.png");
        this.touchFormsImages.Images.SetKeyName(1, "stroke_hng.png");
        this.touchFormsImages.Images.SetKeyName(2, "stroke_s.png");
        this.touchFormsImages.Images.SetKeyName(3, "stroke_p.png");
        this.touchFormsImages.Images.SetKeyName(4, "stroke_sz.png");
        this.touchFormsImages.Images.SetKeyName(5, "stroke_h.png");
        this.touchFormsImages.Images.SetKeyName(6, "stroke_d.png");
        this.touchFormsImages.Images.SetKeyName(7, "stroke_sw.png");
        this.touchFormsImages.Images.SetKeyName(8, "stroke_za.png");
        this.touchFormsImages.Images.SetKeyName(9, "stroke_na.png");
        this.touchFormsImages.Images.SetKeyName(10, "stroke_t.png");
        this.touchFormsImages.Images.SetKeyName(11, "stroke_l.png");
        // 
        // SearchForm
        // 
        this.AcceptButton = this.searchButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(643, 394);
        this.Controls.Add(this.touchFormsList);
        this.Controls.Add(this.touchBigPreview);
        this.Controls.Add(this.strokeCountDownCheck);
        this.Controls.Add(this.expandSimplifications);
        this.Controls.Add(this.alsoExpandSearchCheckBox);
        this.Controls.Add(this.frequentShapeReplacementsCheckBox);
        this.Controls.Add(this.autoSearchCheckBox);
        this.Controls.Add(this.hanziLabel2);
        this.Controls.Add(this.queryBox);
        this.Controls.Add(this.copyButton);
        this.Controls.Add(this.searchButton);
        this.Controls.Add(this.hanziLabel);
        this.Controls.Add(this.querySize);
        this.Controls.Add(this.formsTabControl);
        this.Name = "SearchForm";
        this.Text = "Hanzi Searcher";
        this.Load += new System.EventHandler(this.InitSearch);
        ((System.ComponentModel.ISupportInitialize)(this.resultsView)).EndInit();
        this.formsTabControl.ResumeLayout(false);
        this.searchFormsPage.ResumeLayout(false);
        this.searchFormsPage.PerformLayout();
        this.queryFormToolStrip.ResumeLayout(false);
        this.queryFormToolStrip.PerformLayout();
        this.touchFormsPage.ResumeLayout(false);
        this.touchFormsPage.PerformLayout();
        this.touchFormsBar.ResumeLayout(false);
        this.touchFormsBar.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.touchPane)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    private void InitSearch(object sender, EventArgs e) {
        // Set before any checkbox changes below, so none of them starts a search or rebuilds the
        // maps.
        this.loading = true;
        // The size set in the designer becomes the smallest size the window may shrink to.
        this.MinimumSize = this.Size;
        this.copyButton.Click += this.ClickCopy;

        // Must come before LoadAllForms, which reads DeepExpand from these preferences.
        this.prefs = this.GetContext().AppPrefs().SearchPrefs();

        this.autoSearchCheckBox.Checked = this.GetContext().AppPrefs().AutoSearch();

        // Starting values only; the saved preferences applied further down replace all three.
        this.alsoExpandSearchCheckBox.Checked =
            this.strokeCountDownCheck.Checked =
            this.frequentShapeReplacementsCheckBox.Checked = true;
        this.queryBox.Font = new Font(SystemFonts.DefaultFont.FontFamily, 24);
        // If either table fails to load, the error is shown and the form is asked to close.
        try {
            this.shapeReplacements = ResourceData.LoadGroupMap("Data/shape_replacements.csv");
            this.LoadAllForms();
        } catch (Exception exc) {
            UiHelper.ShowError(exc.Message);
            UiHelper.CloseForm(this);
        }
        this.PopulateForms();
        this.expandSimplifications.Text = this.expandSimplifications.Text.Replace("r", "R");
        CharacterListView search = this.resultsView;
        {
            BlockSource source;
            // Both list views share the same context as their block source.
            this.touchPane.SetSource(source = this.GetContext());
            search.SetSource(source);
            this.resultsView.ItemActivate += this.OnSelectQueryForm;
            // Attached before the saved index is selected, so that selecting it can apply the
            // grouping and write the preference through LoadQueryFormTab.
            this.queryFormsCombo.SelectedIndexChanged += this.LoadQueryFormTab;
            UiHelper.SelectIndex(this.queryFormsCombo.ComboBox, this.prefs.QueryForm());
            this.touchPane.ItemActivate += this.OnTouchCharSelect;
            this.touchPane.SetEntryProvider(new FilterItem(this.GetContext().GetGlyphSource()));
            this.touchFormsFilter.SelectedIndexChanged += this.LoadTouchFormTab;
            // Same order as the query-form combo: the handler is attached first, then the saved
            // touch filter is selected.
            UiHelper.SelectIndex(this.touchFormsFilter.ComboBox, this.prefs.TouchForm());
            this.queryFormsMenu.ShowImageMargin = false;
            this.queryFormsMenu.ShowCheckMargin = true;
            // Applied while loading is still true, so these assignments neither rebuild the maps
            // nor search.
            this.frequentShapeReplacementsCheckBox.Checked = this.prefs.SimpleExpand();
            this.strokeCountDownCheck.Checked = this.prefs.StrokeVariants();
            this.alsoExpandSearchCheckBox.Checked = this.prefs.ShapeReplacements();
            this.expandSimplifications.Checked = this.prefs.DeepExpand();
            {
                // Each character of this literal becomes a key in separators.
                char[] chars = "ㄱㄴㄴㄲㄶㄷㄷㄹㄻㅂㅄㅅㅆㅇㅈㅊㅋㅌㅍㅎぁ".ToCharArray();
                this.separators = new Dictionary<int, byte>(chars.Length);
                foreach(var c in chars) this.separators[c] = 0;

                string[] items = BlockCatalog.GetNames();
                // Item i takes image i from touchFormsImages as its small icon.
                for(int i = 0; i < BlockCatalog.Entries.Count; ++i)
                    this.touchFormsList.Items.Add(new ListViewItem(items[i], i));
                // Option changes are handled normally from here on.
                this.loading = false;
            }
        }
    }

    /// <summary>
    /// Fills the touch pane with characters whose count passes IsFrequent, one CountedEntry each. A
    /// null pair array leaves the pane unchanged, and a failure is only reported.
    /// </summary>
    private void PopulateForms() {
        try {
            KeyValuePair<int, int>[] pairs = ResourceData.LoadPairs();
            if(pairs != null) {
                pairs = Array.FindAll<KeyValuePair<int, int>>(pairs, IsFrequent);
                this.touchPane.SetObjects(Array.ConvertAll<KeyValuePair<int, int>, CountedEntry>(pairs, ToCountedEntry));
            }
        } catch(Exception exc) {
            UiHelper.ShowError(exc.Message);
        }
    }

    /// <summary>
    /// Rebuilds componentMap and its reverse from the CSV file each time it is called, so toggling
    /// deep expansion never stacks synthetic ids from an earlier run.
    /// </summary>
    private void LoadAllForms() {
        this.componentMap = ResourceData.LoadGroupMap("Data/dataset_components.csv");

        this.componentMapReverse = new Dictionary<int, List<int>>();
        // Highest component id seen. Cluster ids are offset by it to place them above the real
        // ids; for example, if d_max is 500, cluster 3 becomes 503.
        int d_max = 0;
        foreach(var kvp in this.componentMap) {
            foreach(int cc in kvp.Value) {
                if(cc > d_max) d_max = cc;
                List<int> parentList;
                if(!this.componentMapReverse.TryGetValue(cc, out parentList))
                    this.componentMapReverse[cc] = new List<int>();
                // Each component lists every key that contains it, so that DoSearch can reach
                // sibling characters sharing a component.
                this.componentMapReverse[cc].Add(kvp.Key);
            }
        }

        // Deep expansion links each character in the cluster file to its cluster's synthetic id,
        // in both directions.
        if(this.prefs.DeepExpand()) {
            Dictionary<int,int> simpls = ResourceData.LoadClusterFile(ResourceData.GetPrimaryPath());
            if(simpls != null) {
                foreach(KeyValuePair<int,int> kvp in simpls) {
                    int key = kvp.Value + d_max;

                    int[] replacement;
                    if(this.componentMap.TryGetValue(kvp.Key, out replacement)) {
                        CollectionHelper.Add(ref replacement, key);
                        this.componentMap[kvp.Key] = replacement;
                    } else
                        this.componentMap.Add(kvp.Key, new int[]{ key });

                    List<int> keys;
                    if(
                        this.componentMapReverse.TryGetValue(key, out keys) &&
                        !keys.Contains(kvp.Key)
                    )
                        keys.Add(kvp.Key);
                    else
                        this.componentMapReverse.Add(key, new List<int>(new int[]{kvp.Key}));
                }
            }
        }
    }

    /// <summary>
    /// Turns the query text into a sorted array of tagged code points. Characters above 255 become
    /// entries. A digit from 2 to 9 right after such a character tags that character with a flag of
    /// digit minus 1, capped at 3. Any other character below 255 is dropped.
    /// </summary>
    private ItemBatch GetSearchState() {
        var rval = new ItemBatch();
        int[] qformI = CodePointParser.Parse(this.queryBox.Text);
        // Text that does not parse gives an empty batch, which DoSearch reports as insufficient
        // data.
        if(qformI == null) return rval;
        List<TaggedCodePoint> encodings = new List<TaggedCodePoint>();
        int intersectionBaseline = 0;
        foreach(int cp in qformI) {
            var thisEnc = (TaggedCodePoint)cp;
            // Digits 2 through 9 only count when they follow a character above 255; for example, a
            // trailing "3" sets flag 2 and "9" is capped at 3.
            if(intersectionBaseline > 0 && cp >= 50 && cp <= 57) {
                byte flags = (byte)(cp - 49);
                if(flags > 3) flags = 3;
                thisEnc = new TaggedCodePoint(flags, intersectionBaseline);
                // The untagged entry for the preceding character is taken out in favour of the
                // tagged one.
                encodings.Remove((TaggedCodePoint)intersectionBaseline);
            } else if(cp < 255 || cp == 9733) {
                // A space or other low character ends the run, so a later digit is no longer tied
                // to the earlier character.
                intersectionBaseline = 0;
                continue;
            }

            // A digit keeps the baseline, so that several digits after one character all apply to
            // it.
            if(cp > 255) intersectionBaseline = thisEnc.GetCodePoint();
            bool merged = false;
            // A code point already present is not added again. Its entry's flag goes up by one
            // instead and stays as it is once it would pass 3.
            for(int i = encodings.Count - 1; i >= 0; --i) {
                var enc1 = encodings[i];
                if(enc1.GetCodePoint() == thisEnc.GetCodePoint()) {
                    byte next = (byte)(encodings[i].GetFlags() + 1);
                    if(next <= 3) encodings[i] = new TaggedCodePoint(next, thisEnc.GetCodePoint());
                    merged = true;
                    break;
                }
            }
            if(!merged) encodings.Add(thisEnc);
        }
        encodings.Sort();
        rval.Items = encodings.ToArray();
        return rval;
    }

    /// <summary>
    /// Search button and Enter key: a search with the empty-query message enabled, then the query
    /// box's recents are saved and the results tab is shown.
    /// </summary>
    private void ClickSearch(object sender, EventArgs e) {
        this.DoSearch(false);
        this.queryBox.FlushRecents();
        this.formsTabControl.SelectedIndex = 0;
    }

    /// <summary>
    /// Builds one inclusion set per query item and intersects them. If any item finds nothing, the
    /// whole result is empty. doneTyping is true for automatic searches, which stay silent on an
    /// empty query.
    /// </summary>
    private void DoSearch(bool doneTyping) {
        var state = this.GetSearchState();
        if(!state.HasItems()) {
            if(!doneTyping)
                MessageBox.Show("Insufficient data to construct a query.");
            return;
        }
        int qEncodingIndex = 0;
        // Limit on how far ExpandShapeReplacements may grow each set: 6000 for multi-item queries,
        // 1000 for a single item.
        int maxNext = (state.Items.Length > 1) ? 6000 : 1000;
        var queryResult = new List<PendingItem>();
        int[][] inclusions = new int[state.Items.Length][];
        foreach(var encoding in state.Items) {
            bool hadResult = true;
            if(!this.shapeReplacements.TryGetValue(encoding.ToPacked(), out inclusions[qEncodingIndex]) || inclusions[qEncodingIndex] == null)
                hadResult = false;
            // The alternates in cf keep the query item's flags, so they are looked up in the same
            // tagged form.
            if(this.alsoExpandSearchCheckBox.Checked || this.strokeCountDownCheck.Checked) {
                byte searchFlags = encoding.GetFlags();
                int current = encoding.GetCodePoint();
                List<TaggedCodePoint> cf = new List<TaggedCodePoint>();
                int[] found;
                if(this.alsoExpandSearchCheckBox.Checked && this.componentMap.TryGetValue(current, out found)) {
                    // Adds every other character that shares a component with the current one.
                    foreach(var parent in found) for(int i2 = 0; i2 < this.componentMapReverse[parent].Count; ++i2) {
                        int i3 = this.componentMapReverse[parent][i2];
                        if(cf.IndexOf((TaggedCodePoint)i3) == -1 && i3 != current)
                            cf.Add(new TaggedCodePoint(searchFlags, i3));
                    }
                }
                if(this.strokeCountDownCheck.Checked && !this.separators.ContainsKey(current)) {
                    ICollection<int> stroke_count_include = ResourceData.GetCandidates(current, CharacterVariant.All);
                    if(stroke_count_include != null) foreach(var strke1 in stroke_count_include) {
                        TaggedCodePoint strke = new TaggedCodePoint(searchFlags, strke1);
                        if(cf.IndexOf(strke) == -1) cf.Add(strke);
                    }
                }
                if(cf.Count > 0) {
                    // Results for the alternates are added to the item's own set; any hit counts
                    // as a result even when the item itself had none.
                    List<int> expandedInclusion = new List<int>(inclusions[qEncodingIndex] ?? new int[0]);
                    foreach(TaggedCodePoint c in cf) if(this.shapeReplacements.TryGetValue(c.ToPacked(), out found)) {
                        expandedInclusion.AddRange(found);
                        hadResult = true;
                    }
                    inclusions[qEncodingIndex] = expandedInclusion.ToArray();
                }
            }
            ++qEncodingIndex;
            // One item without results makes the intersection empty, so the rest are not looked
            // up.
            if(!hadResult) {
                inclusions = new int[0][];
                break;
            }
        }
        if(inclusions.Length > 0) {
            Dictionary<int,int> searchResults = new Dictionary<int,int>();
            Dictionary<int,int> searchResultsNext = new Dictionary<int,int>();
            foreach(int intersection in inclusions[0]) searchResults[intersection] = 0;
            this.ExpandShapeReplacements(searchResults, maxNext);
            // Each further item's widened set is trimmed to the keys already found. For example,
            // {A,B,C} and {B,C,D} leave {B,C}.
            for(int cmpIncl = 1; cmpIncl < inclusions.Length; ++cmpIncl) {
                foreach(int intersection in inclusions[cmpIncl]) searchResultsNext[intersection] = 0;
                this.ExpandShapeReplacements(searchResultsNext, maxNext);
                int[] remainingKeys = new int[searchResultsNext.Keys.Count];
                searchResultsNext.Keys.CopyTo(remainingKeys, 0);
                foreach(int intersection in remainingKeys) if(!searchResults.ContainsKey(intersection))
                    searchResultsNext.Remove(intersection);
                if(searchResultsNext.Count == 0) {
                    searchResults.Clear();
                    break;
                } else {
                    var swap = searchResults;
                    // Clearing swap also clears this dictionary, so the one handed back as
                    // searchResultsNext starts empty for the next item.
                    searchResults.Clear();
                    searchResults = searchResultsNext;
                    searchResultsNext = swap;
                }
            }
            foreach(int intersection in searchResults.Keys) {
                // Code points covered by the catalog's excluded ranges never reach the result
                // list.
                if(!BlockCatalog.Excluded.Covers(intersection))
                    queryResult.Add(new PendingItem(intersection));
            }
        }
        this.resultsView.SetObjects(queryResult);
        this.querySize.Text = queryResult.Count.ToString();
    }

    /// <summary>
    /// Widens the set in rounds. Each round looks up only the keys added in the previous round and
    /// adds their replacements with value 1. It stops after a round adds nothing, once the count
    /// reaches max, or after 4 rounds. The count may pass max within the last round. With the
    /// match-radicals box unchecked, the set is left as it is.
    /// </summary>
    private void ExpandShapeReplacements(Dictionary<int,int> encodings, int max) {
        if(!this.frequentShapeReplacementsCheckBox.Checked) return;
        int lenBefore = 0;
        int sDepth = 0;
        List<int> keyList = new List<int>(encodings.Keys);
        List<int> nextKeyList = new List<int>();
        do {
            lenBefore = encodings.Count;
            foreach(int key in keyList) {
                int[] strokeCountIncludes;
                if(this.shapeReplacements.TryGetValue(((TaggedCodePoint)key).ToPacked(), out strokeCountIncludes)) foreach(int subStrks in strokeCountIncludes) {
                    if(!encodings.ContainsKey(subStrks)) {
                        encodings.Add(subStrks, 1);
                        nextKeyList.Add(subStrks);
                    }
                }
            }
            keyList = nextKeyList;
            nextKeyList = new List<int>();
            ++sDepth;
        } while(encodings.Count != lenBefore && encodings.Count < max && sDepth < 4);
    }

    /// <summary>
    /// Activating a result tile asks the owning MainForm to show that character.
    /// </summary>
    private void OnSelectQueryForm(object sender, EventArgs e) {
        (this.GetOwnerForm() as MainForm).ShowCharacter(((CodePoint)this.resultsView.GetItem(this.resultsView.FocusedItem.Index)).GetValue(), false);
    }

    private void ClickCopy(object sender, EventArgs e) {
        this.resultsView.CopySelectedText();
    }

    /// <summary>
    /// Shared by four option checkboxes and queryBox text changes. Unchecking auto-search does not
    /// stop the maps from being rebuilt when deep expansion is toggled.
    /// </summary>
    private void cb_CheckedChanged(object sender, EventArgs e) {
        if(this.loading) return;
        try {
            if(sender == this.expandSimplifications) {
                // The preference is saved before LoadAllForms, because LoadAllForms reads it to
                // decide whether to add cluster ids.
                this.prefs.SetDeepExpand(this.expandSimplifications.Checked);
                this.LoadAllForms();
                if(!this.expandSimplifications.Enabled) return;
            }
            if(this.autoSearchCheckBox.Checked) {
                // A text change searches only when the text is longer than one UTF-16 unit; a
                // change to any option searches at once.
                if(this.queryBox.Text.Length > 1 || sender != this.queryBox) this.DoSearch(true);
            }
        } catch(InvalidCodePointException ex) {
            UiHelper.ShowError(ex.Message + " Disabling option");
        } catch(Exception ex) {
            UiHelper.ShowError(ex.Message);
        }
    }

    /// <summary>
    /// Saves the chosen index and applies it as the results grouping.
    /// </summary>
    private void LoadQueryFormTab(object sender, EventArgs e) {
        this.prefs.SetQueryForm(this.queryFormsCombo.SelectedIndex);
        this.resultsView.SetGrouping(this.queryFormsCombo.SelectedIndex);
    }

    /// <summary>
    /// Rebuilt each time the drop-down opens, so that the check marks match the filters active at
    /// that moment. Each item carries its option in Tag for ToggleQueryFormGrouping.
    /// </summary>
    private void PopulateQueryFormGroupingsMenu(object sender, EventArgs e) {
        var items = this.queryFormsDropDown.DropDown.Items;
        UiHelper.ClearItems(items);
        foreach(AppContext info in this.GetContext().AllInfo()) if(info.HasSearchFlags()) {
            foreach(FilterOption<bool> option in info.GetSearchFlags())
                items.Add(new ToolStripMenuItem(option.GetName()) {
                    Checked = this.resultsView.GetProvider().GetActiveFilters().Contains(option),
                    Tag = option
                });
        }
    }

    private void ToggleQueryFormGrouping(object sender, ToolStripItemClickedEventArgs e) {
        var item = e.ClickedItem as ToolStripMenuItem;
        // The check mark set when the menu was filled tells whether the option is removed from or
        // added to the active filters.
        var option = item.Tag as FilterOption<bool>;
        if(item.Checked)
            this.resultsView.GetProvider().GetActiveFilters().Remove(option);
        else
            this.resultsView.GetProvider().GetActiveFilters().Add(option);
        this.resultsView.Refresh();
    }

    protected override void RefreshContents() {
        this.resultsView.RefreshTileSize();
        this.touchPane.RefreshTileSize();
    }

    private void OnTouchCharSelect(object sender, EventArgs e) {
        // ConvertFromUtf32 emits a surrogate pair for code points above the BMP. The text change
        // then reaches cb_CheckedChanged like typing does.
        this.queryBox.Text += char.ConvertFromUtf32(((CodePoint)this.touchPane.GetItem(this.touchPane.FocusedItem.Index)).GetValue());
    }

    private void LoadTouchFormTab(object sender, EventArgs e) {
        this.prefs.SetTouchForm(this.touchFormsFilter.SelectedIndex);
        // Index 2 ("Favorites") groups by count tier and sorts by descending count; other indices
        // use the list view's own grouping.
        if(this.touchFormsFilter.SelectedIndex == 2) {
            ListColumn column = this.touchPane.GetColumn();
            column.SetFormatter(FormatGroup);
            column.SetGroupKeyProvider(GetGroupKey);
            this.touchPane.SetComparer(new CountedEntryComparer());
            this.touchPane.RefreshView();
            return;
        }
        this.touchPane.SetGrouping(this.touchFormsFilter.SelectedIndex);
    }

    /// <summary>
    /// Headings for the count tiers from GetGroupKey; tiers 1 and 2 have their own string, and
    /// anything else gets the default.
    /// </summary>
    private static string FormatGroup(object key) {
        switch((int)key) {
        case 2:
            return StringResolver.ResolveString(1755074363);
        case 1:
            return StringResolver.ResolveString(1755074358);
        }
        return StringResolver.ResolveString(1755074348);
    }

    /// <summary>
    /// Count tiers: above 200 gives 1, 50 to 200 gives 2, 49 or less gives 3. For example, a count
    /// of 120 gives 2.
    /// </summary>
    private static object GetGroupKey(object item) {
        int count = ((CountedEntry)item).Count();
        return count > 200 ? 1 : count > 49 ? 2 : 3;
    }

    /// <summary>
    /// Keeps characters with a count of 5 or more for the touch pane.
    /// </summary>
    private static bool IsFrequent(KeyValuePair<int, int> pair) {
        return pair.Value > 4;
    }

    private static CountedEntry ToCountedEntry(KeyValuePair<int, int> pair) {
        return new CountedEntry(pair.Key, pair.Value);
    }

    private sealed partial class ItemBatch {
        /// <summary>
        /// Sorted, merged query items built by GetSearchState.
        /// </summary>
        internal TaggedCodePoint[] Items;

        public ItemBatch() {
        }
    }

    /// <summary>
    /// One result code point, as passed to the results view by DoSearch.
    /// </summary>
    private sealed class PendingItem : CodePoint {
        public PendingItem(int codePoint) {
            this.SetCodePoint(codePoint);
        }
    }

    private sealed partial class CountedEntry : CodePoint {
        /// <summary>
        /// Count that IsFrequent, GetGroupKey and CountedEntryComparer read through Count().
        /// </summary>
        private int count;

        public CountedEntry(int codePoint, int count) {
            this.codePoint = codePoint;
            this.count = count;
        }
    }

    /// <summary>
    /// Entry provider for the touch pane, built on the context's glyph source.
    /// </summary>
    private sealed class FilterItem : GraphicsResources {
        public FilterItem(GlyphSource source) : base(source) {
        }
    }

    private sealed class CountedEntryComparer : IComparer<ListItem> {
        public CountedEntryComparer() {
        }

        public int Compare(ListItem x, ListItem y) {
            // Compares y to x, so that entries with higher counts sort first; each tag must be a
            // CountedEntry.
            return (y.GetTag() as CountedEntry).Count().CompareTo((x.GetTag() as CountedEntry).Count());
        }
    }
}
