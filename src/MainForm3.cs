/*
 * A settings dialog that edits a BlockSource in place: its list of dictionary contexts, its
 * display settings (font, size, sort mode, background, per-block styles) and its search options.
 * Nearly every control handler writes its value straight into the source as soon as it changes, so
 * there is no separate apply step. OnFormLoad binds the list columns to getter and setter
 * delegates, fills each control from the source and then attaches most change handlers. Toolbar
 * and folder-menu actions change the context collection, either directly or through commands run
 * on the owner form, and then reload fileList. OnFormClosed copies the file list's on-screen order
 * back into the contexts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The dialog keeps no copy of the settings. Every edit goes to objects reached through source, and
/// the one step that runs later is the file-order write-back in OnFormClosed.
/// </summary>
public sealed class MainForm3 : Form
{
    IContainer components = null;
    FontDialog options_font;
    ItemListView styleList;
    ListColumn styleList_block;
    ListColumn styleList_font;
    ListColumn styleList_color;
    ColorDialog options_color;
    TabControl tabSettings;
    TabPage tabLayout;
    TabPage tabFilter;
    ToolStrip toolbarFiles;
    ToolStripButton btnAddFiles;
    ToolStripButton btnRemoveFiles;
    OpenFileDialog addFinalList;
    ItemListView fileList;
    ListColumn fileList_title;
    TabPage tabMisc;
    CheckBox chkHistoryUseDict;
    CheckBox chkHistoryExactMatch;
    GroupBox groupBox3;
    ToolStripButton btnScanFolder;
    NumericUpDown numPrimaryFontSize;
    Label lblFontSize;
    Label lblSortMode;
    Button btnResetStyles;
    ListColumn fileList_index;
    ToolStripSeparator sep1;
    ToolStripButton btnRunCommand;
    ToolStripSplitButton btnFolderMenu;
    GroupBox groupBox1;
    CheckBox chkRemoveZhuyin;
    CheckBox chkCanonChinese;
    CheckBox chkSimplified;
    CheckBox chkTradChinese;
    CheckBox chkSVTone;
    ComboBox cmbFontName;
    Label lblFontName;
    ComboBox cmbSortMode;
    CheckBox chkRemoveBujian;
    CheckBox chkAutoQuickSearch;
    GroupBox groupBox4;
    CheckBox chkAutoClearQuickSearch;
    Label lblBackColor;
    CheckBox chkNoBackColor;
    ColorButton btnBackColor;
    ToolStripButton btnMoveToTop;
    /// <summary>
    /// The owner form runs folder and command actions for this dialog through ExecuteCommand.
    /// </summary>
    MainForm mainForm;
    BlockSource source;
    /// <summary>
    /// When set, OnFormLoad removes every tab but the file list and replaces the window title.
    /// </summary>
    bool filterOnly;
    /// <summary>
    /// Used by ProcessCmdKey only while a styleList cell editor is open.
    /// </summary>
    ListViewKeyHandler styleKeys = new ListViewKeyHandler();

    public MainForm3(MainForm owner, BlockSource blockSource, bool showFilterOnly)
    {
        // InitializeComponent runs first, but the stored arguments are not read until OnFormLoad,
        // so the order is safe.
        InitializeComponent();
        mainForm = owner;
        source = blockSource;
        filterOnly = showFilterOnly;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        // Only managed components are disposed, and only when called from Dispose() rather than
        // from a finalizer.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        // While a style cell is edited, its keys end the edit or move it to another row.
        if (styleList.IsCellEditing && styleKeys.ProcessKey(styleList, keyData))
            return true;
        // Keys that are not consumed by the style editor get normal form handling.
        return base.ProcessCmdKey(ref msg, keyData);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm3));
        styleList = new ItemListView();
        styleList_block = new ListColumn();
        styleList_font = new ListColumn();
        styleList_color = new ListColumn();
        options_font = new FontDialog();
        options_color = new ColorDialog();
        tabSettings = new TabControl();
        tabFilter = new TabPage();
        fileList = new ItemListView();
        fileList_title = new ListColumn();
        fileList_index = new ListColumn();
        toolbarFiles = new ToolStrip();
        btnScanFolder = new ToolStripButton();
        btnAddFiles = new ToolStripButton();
        btnRemoveFiles = new ToolStripButton();
        sep1 = new ToolStripSeparator();
        btnFolderMenu = new ToolStripSplitButton();
        btnRunCommand = new ToolStripButton();
        tabLayout = new TabPage();
        chkNoBackColor = new CheckBox();
        lblBackColor = new Label();
        cmbSortMode = new ComboBox();
        cmbFontName = new ComboBox();
        lblFontName = new Label();
        btnResetStyles = new Button();
        lblSortMode = new Label();
        numPrimaryFontSize = new NumericUpDown();
        lblFontSize = new Label();
        tabMisc = new TabPage();
        groupBox4 = new GroupBox();
        chkAutoClearQuickSearch = new CheckBox();
        chkAutoQuickSearch = new CheckBox();
        groupBox1 = new GroupBox();
        chkRemoveBujian = new CheckBox();
        chkRemoveZhuyin = new CheckBox();
        chkSVTone = new CheckBox();
        chkTradChinese = new CheckBox();
        chkCanonChinese = new CheckBox();
        chkSimplified = new CheckBox();
        groupBox3 = new GroupBox();
        chkHistoryExactMatch = new CheckBox();
        chkHistoryUseDict = new CheckBox();
        addFinalList = new OpenFileDialog();
        btnMoveToTop = new ToolStripButton();
        btnBackColor = new ColorButton();
        ((System.ComponentModel.ISupportInitialize)(styleList)).BeginInit();
        tabSettings.SuspendLayout();
        tabFilter.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(fileList)).BeginInit();
        toolbarFiles.SuspendLayout();
        tabLayout.SuspendLayout();
        numPrimaryFontSize.BeginInit();
        tabMisc.SuspendLayout();
        groupBox4.SuspendLayout();
        groupBox1.SuspendLayout();
        groupBox3.SuspendLayout();
        SuspendLayout();
        // 
        // styleList
        // 
        styleList.GetListColumns().Add(styleList_block);
        styleList.GetListColumns().Add(styleList_font);
        styleList.GetListColumns().Add(styleList_color);
        styleList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        styleList.SetViewMode(ItemListView.ViewMode.Editable);
        styleList.GetColumnHeaders().AddRange(new ColumnHeader[] { styleList_block, styleList_font, styleList_color });
        styleList.Cursor = System.Windows.Forms.Cursors.Default;
        styleList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        styleList.Location = new System.Drawing.Point(6, 61);
        styleList.Name = StringResolver.ResolveString(1755078540);
        styleList.OwnerDraw = true;
        styleList.SetShowGroups(false);
        styleList.Size = new System.Drawing.Size(463, 240);
        styleList.TabIndex = 5;
        styleList.UseCompatibleStateImageBehavior = false;
        styleList.SetView(System.Windows.Forms.View.Details);
        // 
        // styleList_block
        // 
        styleList_block.SetCellBounds(null);
        styleList_block.SetSortable(false);
        styleList_block.Text = StringResolver.ResolveString(1755078559);
        styleList_block.SetWidth(86);
        // 
        // styleList_font
        // 
        styleList_font.SetCellBounds(null);
        styleList_font.Text = StringResolver.ResolveString(1755076718);
        styleList_font.SetWidth(201);
        // 
        // styleList_color
        // 
        styleList_color.SetCellBounds(null);
        styleList_color.SetSortable(false);
        styleList_color.Text = StringResolver.ResolveString(1755084178);
        styleList_color.SetWidth(48);
        // 
        // options_font
        // 
        options_font.AllowScriptChange = false;
        options_font.AllowVerticalFonts = false;
        options_font.Font = new System.Drawing.Font(StringResolver.ResolveString(1755079089), 48F);
        options_font.FontMustExist = true;
        options_font.MinSize = 32;
        options_font.ScriptsOnly = true;
        options_font.ShowEffects = false;
        // 
        // options_color
        // 
        options_color.AnyColor = true;
        options_color.FullOpen = true;
        // 
        // tabSettings
        // 
        tabSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        tabSettings.Controls.Add(tabFilter);
        tabSettings.Controls.Add(tabLayout);
        tabSettings.Controls.Add(tabMisc);
        tabSettings.Location = new System.Drawing.Point(12, 12);
        tabSettings.Name = StringResolver.ResolveString(1755076729);
        tabSettings.SelectedIndex = 0;
        tabSettings.Size = new System.Drawing.Size(483, 338);
        tabSettings.TabIndex = 1;
        // 
        // tabFilter
        // 
        tabFilter.Controls.Add(fileList);
        tabFilter.Controls.Add(toolbarFiles);
        tabFilter.Location = new System.Drawing.Point(4, 21);
        tabFilter.Name = StringResolver.ResolveString(1755076680);
        tabFilter.Padding = new System.Windows.Forms.Padding(3);
        tabFilter.Size = new System.Drawing.Size(475, 313);
        tabFilter.TabIndex = 2;
        tabFilter.Text = StringResolver.ResolveString(1755076696);
        tabFilter.UseVisualStyleBackColor = true;
        // 
        // fileList
        // 
        fileList.GetListColumns().Add(fileList_title);
        fileList.GetListColumns().Add(fileList_index);
        fileList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        fileList.SetShowCheckBoxes(true);
        fileList.GetColumnHeaders().AddRange(new ColumnHeader[] { fileList_title, fileList_index });
        fileList.Cursor = System.Windows.Forms.Cursors.Default;
        fileList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        fileList.SetAllowReorder(true);
        fileList.SetMultiSelect(true);
        fileList.Location = new System.Drawing.Point(6, 31);
        fileList.Name = StringResolver.ResolveString(1755076655);
        fileList.OwnerDraw = true;
        fileList.SetShowGroups(false);
        fileList.Size = new System.Drawing.Size(463, 276);
        fileList.TabIndex = 7;
        fileList.UseCompatibleStateImageBehavior = false;
        fileList.SetView(System.Windows.Forms.View.Details);
        // 
        // fileList_title
        // 
        fileList_title.SetCellBounds(null);
        fileList_title.SetFillsFreeSpace(true);
        fileList_title.SetSortable(false);
        fileList_title.Text = StringResolver.ResolveString(1755076656);
        fileList_title.SetWidth(220);
        // 
        // fileList_index
        // 
        fileList_index.SetCellBounds(null);
        fileList_index.SetCheckBoxes(true);
        fileList_index.SetHeaderTextAlign(System.Windows.Forms.HorizontalAlignment.Center);
        fileList_index.Text = StringResolver.ResolveString(1755076609);
        fileList_index.SetCellTextAlign(System.Windows.Forms.HorizontalAlignment.Center);
        fileList_index.SetWidth(65);
        // 
        // toolbarFiles
        // 
        toolbarFiles.Items.AddRange(new ToolStripItem[] { btnScanFolder, btnAddFiles, btnRemoveFiles, btnMoveToTop, sep1, btnFolderMenu, btnRunCommand });
        toolbarFiles.Location = new System.Drawing.Point(3, 3);
        toolbarFiles.Name = StringResolver.ResolveString(1755076624);
        toolbarFiles.Size = new System.Drawing.Size(469, 25);
        toolbarFiles.TabIndex = 0;
        toolbarFiles.Text = StringResolver.ResolveString(1755079841);
        toolbarFiles.ItemClicked += new ToolStripItemClickedEventHandler(this.OnToolbarItemClicked);
        // Mono reports a click in the toolbar's overflow menu to that menu only, and keeps the menu
        // open behind a dialog that the click opens.
        toolbarFiles.OverflowButton.DropDown.ItemClicked += delegate { toolbarFiles.OverflowButton.DropDown.Close(); };
        toolbarFiles.OverflowButton.DropDown.ItemClicked += new ToolStripItemClickedEventHandler(this.OnToolbarItemClicked);
        // 
        // btnScanFolder
        // 
        btnScanFolder.Image = ImageResources.Bitmap08();
        btnScanFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
        btnScanFolder.Name = StringResolver.ResolveString(1755076837);
        btnScanFolder.Size = new System.Drawing.Size(89, 22);
        btnScanFolder.Text = StringResolver.ResolveString(1755076802);
        btnScanFolder.ToolTipText = StringResolver.ResolveString(1755076821);
        // 
        // btnAddFiles
        // 
        btnAddFiles.Image = ImageResources.Bitmap08();
        btnAddFiles.ImageTransparentColor = System.Drawing.Color.Magenta;
        btnAddFiles.Name = StringResolver.ResolveString(1755076740);
        btnAddFiles.Size = new System.Drawing.Size(66, 22);
        btnAddFiles.Text = StringResolver.ResolveString(1755076969);
        btnAddFiles.ToolTipText = StringResolver.ResolveString(1755076988);
        // 
        // btnRemoveFiles
        // 
        btnRemoveFiles.Image = ImageResources.Bitmap28();
        btnRemoveFiles.ImageTransparentColor = System.Drawing.Color.Magenta;
        btnRemoveFiles.Name = StringResolver.ResolveString(1755076953);
        btnRemoveFiles.Size = new System.Drawing.Size(65, 22);
        btnRemoveFiles.Text = StringResolver.ResolveString(1755076896);
        btnRemoveFiles.ToolTipText = StringResolver.ResolveString(1755076919);
        // 
        // sep1
        // 
        sep1.Name = StringResolver.ResolveString(1755080005);
        sep1.Size = new System.Drawing.Size(6, 25);
        // 
        // btnFolderMenu
        // 
        btnFolderMenu.Image = ImageResources.Bitmap08();
        btnFolderMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
        btnFolderMenu.Name = StringResolver.ResolveString(1755076894);
        btnFolderMenu.Size = new System.Drawing.Size(87, 22);
        btnFolderMenu.Text = StringResolver.ResolveString(1755077088);
        btnFolderMenu.ToolTipText = StringResolver.ResolveString(1755081673);
        btnFolderMenu.DropDownOpening += new EventHandler(this.OnSettingChanged);
        // 
        // btnRunCommand
        // 
        btnRunCommand.Image = ImageResources.Bitmap29();
        btnRunCommand.ImageTransparentColor = System.Drawing.Color.Magenta;
        btnRunCommand.Name = StringResolver.ResolveString(1755077107);
        btnRunCommand.Size = new System.Drawing.Size(75, 22);
        btnRunCommand.Text = StringResolver.ResolveString(1755077061);
        btnRunCommand.ToolTipText = StringResolver.ResolveString(1755079783);
        // 
        // tabLayout
        // 
        tabLayout.Controls.Add(btnBackColor);
        tabLayout.Controls.Add(chkNoBackColor);
        tabLayout.Controls.Add(lblBackColor);
        tabLayout.Controls.Add(cmbSortMode);
        tabLayout.Controls.Add(cmbFontName);
        tabLayout.Controls.Add(lblFontName);
        tabLayout.Controls.Add(btnResetStyles);
        tabLayout.Controls.Add(lblSortMode);
        tabLayout.Controls.Add(numPrimaryFontSize);
        tabLayout.Controls.Add(lblFontSize);
        tabLayout.Controls.Add(styleList);
        tabLayout.Location = new System.Drawing.Point(4, 21);
        tabLayout.Name = StringResolver.ResolveString(1755077076);
        tabLayout.Padding = new System.Windows.Forms.Padding(3);
        tabLayout.Size = new System.Drawing.Size(475, 313);
        tabLayout.TabIndex = 0;
        tabLayout.Text = StringResolver.ResolveString(1755077028);
        tabLayout.UseVisualStyleBackColor = true;
        // 
        // chkNoBackColor
        // 
        chkNoBackColor.AutoSize = true;
        chkNoBackColor.Location = new System.Drawing.Point(375, 37);
        chkNoBackColor.Name = StringResolver.ResolveString(1755077047);
        chkNoBackColor.Size = new System.Drawing.Size(96, 16);
        chkNoBackColor.TabIndex = 15;
        chkNoBackColor.Text = StringResolver.ResolveString(1755077021);
        chkNoBackColor.UseVisualStyleBackColor = true;
        // 
        // lblBackColor
        // 
        lblBackColor.AutoSize = true;
        lblBackColor.Location = new System.Drawing.Point(202, 38);
        lblBackColor.Name = StringResolver.ResolveString(1755081766);
        lblBackColor.Size = new System.Drawing.Size(65, 12);
        lblBackColor.TabIndex = 13;
        lblBackColor.Text = StringResolver.ResolveString(1755077216);
        // 
        // cmbSortMode
        // 
        cmbSortMode.DropDownStyle = ComboBoxStyle.DropDownList;
        cmbSortMode.Items.AddRange(new object[] { StringResolver.ResolveString(1755077233), StringResolver.ResolveString(1755077196), StringResolver.ResolveString(1755077211), StringResolver.ResolveString(1755077206), StringResolver.ResolveString(1755077165) });
        cmbSortMode.Location = new System.Drawing.Point(125, 33);
        cmbSortMode.Name = StringResolver.ResolveString(1755077176);
        cmbSortMode.Size = new System.Drawing.Size(71, 20);
        cmbSortMode.TabIndex = 12;
        cmbSortMode.SelectedIndexChanged += new EventHandler(this.OnSettingChanged);
        // 
        // cmbFontName
        // 
        cmbFontName.DropDownStyle = ComboBoxStyle.DropDownList;
        cmbFontName.FormattingEnabled = true;
        cmbFontName.Location = new System.Drawing.Point(273, 6);
        cmbFontName.Name = StringResolver.ResolveString(1755077123);
        cmbFontName.Size = new System.Drawing.Size(196, 20);
        cmbFontName.TabIndex = 11;
        // 
        // lblFontName
        // 
        lblFontName.AutoSize = true;
        lblFontName.Location = new System.Drawing.Point(202, 8);
        lblFontName.Name = StringResolver.ResolveString(1755081794);
        lblFontName.Size = new System.Drawing.Size(65, 12);
        lblFontName.TabIndex = 10;
        lblFontName.Text = StringResolver.ResolveString(1755077140);
        // 
        // btnResetStyles
        // 
        btnResetStyles.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        btnResetStyles.Location = new System.Drawing.Point(394, 61);
        btnResetStyles.Name = StringResolver.ResolveString(1755077349);
        btnResetStyles.Size = new System.Drawing.Size(75, 23);
        btnResetStyles.TabIndex = 9;
        btnResetStyles.Text = StringResolver.ResolveString(1755077324);
        btnResetStyles.UseVisualStyleBackColor = true;
        btnResetStyles.Click += new EventHandler(this.OnSettingChanged);
        // 
        // lblSortMode
        // 
        lblSortMode.AutoSize = true;
        lblSortMode.Location = new System.Drawing.Point(6, 38);
        lblSortMode.Name = StringResolver.ResolveString(1755081838);
        lblSortMode.Size = new System.Drawing.Size(89, 12);
        lblSortMode.TabIndex = 8;
        lblSortMode.Text = StringResolver.ResolveString(1755077331);
        // 
        // numPrimaryFontSize
        // 
        numPrimaryFontSize.Increment = new decimal(new[] { 10, 0, 0, 0 });
        numPrimaryFontSize.Location = new System.Drawing.Point(125, 6);
        numPrimaryFontSize.Maximum = new decimal(new[] { 4000, 0, 0, 0 });
        numPrimaryFontSize.Minimum = new decimal(new[] { 10, 0, 0, 0 });
        numPrimaryFontSize.Name = StringResolver.ResolveString(1755077284);
        numPrimaryFontSize.Size = new System.Drawing.Size(71, 21);
        numPrimaryFontSize.TabIndex = 7;
        numPrimaryFontSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        numPrimaryFontSize.Value = new decimal(new[] { 100, 0, 0, 0 });
        numPrimaryFontSize.ValueChanged += new EventHandler(this.OnSettingChanged);
        // 
        // lblFontSize
        // 
        lblFontSize.AutoSize = true;
        lblFontSize.Location = new System.Drawing.Point(6, 8);
        lblFontSize.Name = StringResolver.ResolveString(1755081936);
        lblFontSize.Size = new System.Drawing.Size(113, 12);
        lblFontSize.TabIndex = 6;
        lblFontSize.Text = StringResolver.ResolveString(1755077262);
        // 
        // tabMisc
        // 
        tabMisc.Controls.Add(groupBox4);
        tabMisc.Controls.Add(groupBox1);
        tabMisc.Controls.Add(groupBox3);
        tabMisc.Location = new System.Drawing.Point(4, 21);
        tabMisc.Name = StringResolver.ResolveString(1755077271);
        tabMisc.Padding = new System.Windows.Forms.Padding(3);
        tabMisc.Size = new System.Drawing.Size(475, 313);
        tabMisc.TabIndex = 3;
        tabMisc.Text = StringResolver.ResolveString(1755077496);
        tabMisc.UseVisualStyleBackColor = true;
        // 
        // groupBox4
        // 
        groupBox4.Controls.Add(chkAutoClearQuickSearch);
        groupBox4.Controls.Add(chkAutoQuickSearch);
        groupBox4.Location = new System.Drawing.Point(18, 25);
        groupBox4.Name = StringResolver.ResolveString(1755077451);
        groupBox4.Size = new System.Drawing.Size(200, 70);
        groupBox4.TabIndex = 4;
        groupBox4.TabStop = false;
        groupBox4.Text = StringResolver.ResolveString(1755077467);
        // 
        // chkAutoClearQuickSearch
        // 
        chkAutoClearQuickSearch.AutoSize = true;
        chkAutoClearQuickSearch.Location = new System.Drawing.Point(6, 42);
        chkAutoClearQuickSearch.Name = StringResolver.ResolveString(1755077416);
        chkAutoClearQuickSearch.Size = new System.Drawing.Size(156, 16);
        chkAutoClearQuickSearch.TabIndex = 2;
        chkAutoClearQuickSearch.Text = StringResolver.ResolveString(1755077428);
        chkAutoClearQuickSearch.UseVisualStyleBackColor = true;
        // 
        // chkAutoQuickSearch
        // 
        chkAutoQuickSearch.AutoSize = true;
        chkAutoQuickSearch.Location = new System.Drawing.Point(6, 20);
        chkAutoQuickSearch.Name = StringResolver.ResolveString(1755077393);
        chkAutoQuickSearch.Size = new System.Drawing.Size(192, 16);
        chkAutoQuickSearch.TabIndex = 2;
        chkAutoQuickSearch.Text = StringResolver.ResolveString(1755077631);
        chkAutoQuickSearch.UseVisualStyleBackColor = true;
        // 
        // groupBox1
        // 
        groupBox1.Controls.Add(chkRemoveBujian);
        groupBox1.Controls.Add(chkRemoveZhuyin);
        groupBox1.Controls.Add(chkSVTone);
        groupBox1.Controls.Add(chkTradChinese);
        groupBox1.Controls.Add(chkCanonChinese);
        groupBox1.Controls.Add(chkSimplified);
        groupBox1.Location = new System.Drawing.Point(224, 25);
        groupBox1.Name = StringResolver.ResolveString(1755077586);
        groupBox1.Size = new System.Drawing.Size(200, 157);
        groupBox1.TabIndex = 3;
        groupBox1.TabStop = false;
        groupBox1.Text = StringResolver.ResolveString(1755077538);
        // 
        // chkRemoveBujian
        // 
        chkRemoveBujian.AutoSize = true;
        chkRemoveBujian.Location = new System.Drawing.Point(6, 130);
        chkRemoveBujian.Name = StringResolver.ResolveString(1755077505);
        chkRemoveBujian.Size = new System.Drawing.Size(132, 16);
        chkRemoveBujian.TabIndex = 1;
        chkRemoveBujian.Text = StringResolver.ResolveString(1755075691);
        chkRemoveBujian.UseVisualStyleBackColor = true;
        // 
        // chkRemoveZhuyin
        // 
        chkRemoveZhuyin.AutoSize = true;
        chkRemoveZhuyin.Location = new System.Drawing.Point(6, 64);
        chkRemoveZhuyin.Name = StringResolver.ResolveString(1755075696);
        chkRemoveZhuyin.Size = new System.Drawing.Size(96, 16);
        chkRemoveZhuyin.TabIndex = 0;
        chkRemoveZhuyin.Text = StringResolver.ResolveString(1755075667);
        chkRemoveZhuyin.UseVisualStyleBackColor = true;
        // 
        // chkSVTone
        // 
        chkSVTone.AutoSize = true;
        chkSVTone.Location = new System.Drawing.Point(6, 108);
        chkSVTone.Name = StringResolver.ResolveString(1755075622);
        chkSVTone.Size = new System.Drawing.Size(144, 16);
        chkSVTone.TabIndex = 0;
        chkSVTone.Text = StringResolver.ResolveString(1755075590);
        chkSVTone.UseVisualStyleBackColor = true;
        // 
        // chkTradChinese
        // 
        chkTradChinese.AutoSize = true;
        chkTradChinese.Location = new System.Drawing.Point(6, 86);
        chkTradChinese.Name = StringResolver.ResolveString(1755075821);
        chkTradChinese.Size = new System.Drawing.Size(144, 16);
        chkTradChinese.TabIndex = 0;
        chkTradChinese.Text = StringResolver.ResolveString(1755075778);
        chkTradChinese.UseVisualStyleBackColor = true;
        // 
        // chkCanonChinese
        // 
        chkCanonChinese.AutoSize = true;
        chkCanonChinese.Location = new System.Drawing.Point(6, 42);
        chkCanonChinese.Name = StringResolver.ResolveString(1755075753);
        chkCanonChinese.Size = new System.Drawing.Size(96, 16);
        chkCanonChinese.TabIndex = 0;
        chkCanonChinese.Text = StringResolver.ResolveString(1755075726);
        chkCanonChinese.UseVisualStyleBackColor = true;
        // 
        // chkSimplified
        // 
        chkSimplified.AutoSize = true;
        chkSimplified.Location = new System.Drawing.Point(6, 20);
        chkSimplified.Name = StringResolver.ResolveString(1755075741);
        chkSimplified.Size = new System.Drawing.Size(72, 16);
        chkSimplified.TabIndex = 0;
        chkSimplified.Text = StringResolver.ResolveString(1755075961);
        chkSimplified.UseVisualStyleBackColor = true;
        // 
        // groupBox3
        // 
        groupBox3.Controls.Add(chkHistoryExactMatch);
        groupBox3.Controls.Add(chkHistoryUseDict);
        groupBox3.Location = new System.Drawing.Point(18, 101);
        groupBox3.Name = StringResolver.ResolveString(1755072279);
        groupBox3.Size = new System.Drawing.Size(200, 81);
        groupBox3.TabIndex = 2;
        groupBox3.TabStop = false;
        groupBox3.Text = StringResolver.ResolveString(1755075912);
        // 
        // chkHistoryExactMatch
        // 
        chkHistoryExactMatch.AutoSize = true;
        chkHistoryExactMatch.Location = new System.Drawing.Point(6, 20);
        chkHistoryExactMatch.Name = StringResolver.ResolveString(1755075931);
        chkHistoryExactMatch.Size = new System.Drawing.Size(180, 16);
        chkHistoryExactMatch.TabIndex = 0;
        chkHistoryExactMatch.Text = StringResolver.ResolveString(1755075884);
        chkHistoryExactMatch.UseVisualStyleBackColor = true;
        // 
        // chkHistoryUseDict
        // 
        chkHistoryUseDict.AutoSize = true;
        chkHistoryUseDict.Location = new System.Drawing.Point(6, 42);
        chkHistoryUseDict.Name = StringResolver.ResolveString(1755075853);
        chkHistoryUseDict.Size = new System.Drawing.Size(192, 16);
        chkHistoryUseDict.TabIndex = 1;
        chkHistoryUseDict.Text = StringResolver.ResolveString(1755075856);
        chkHistoryUseDict.UseVisualStyleBackColor = true;
        // 
        // addFinalList
        // 
        addFinalList.Multiselect = true;
        addFinalList.Title = StringResolver.ResolveString(1755076087);
        // 
        // btnMoveToTop
        // 
        btnMoveToTop.DisplayStyle = ToolStripItemDisplayStyle.Image;
        btnMoveToTop.Image = ImageResources.Bitmap14();
        btnMoveToTop.ImageTransparentColor = System.Drawing.Color.Magenta;
        btnMoveToTop.Name = StringResolver.ResolveString(1755076054);
        btnMoveToTop.Size = new System.Drawing.Size(23, 22);
        btnMoveToTop.Text = StringResolver.ResolveString(1755076025);
        btnMoveToTop.ToolTipText = StringResolver.ResolveString(1755076020);
        // 
        // btnBackColor
        // 
        btnBackColor.Image = ((System.Drawing.Image)(resources.GetObject(StringResolver.ResolveString(1755075987))));
        btnBackColor.Location = new System.Drawing.Point(273, 33);
        btnBackColor.Name = StringResolver.ResolveString(1755076214);
        btnBackColor.SetSwatchColor(System.Drawing.Color.FromArgb(0, 0, 0, 0));
        btnBackColor.Size = new System.Drawing.Size(96, 23);
        btnBackColor.TabIndex = 16;
        btnBackColor.Text = StringResolver.ResolveString(1755076179);
        btnBackColor.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnBackColor.UseVisualStyleBackColor = true;
        // 
        // MainForm3
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(515, 370);
        Controls.Add(tabSettings);
        Icon = ((System.Drawing.Icon)(resources.GetObject(StringResolver.ResolveString(1755079247))));
        MaximizeBox = false;
        MinimizeBox = false;
        MinimumSize = new System.Drawing.Size(523, 400);
        Name = StringResolver.ResolveString(1755076130);
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = StringResolver.ResolveString(1755076147);
        Load += new EventHandler(this.OnFormLoad);
        FormClosed += new FormClosedEventHandler(this.OnFormClosed);
        ((System.ComponentModel.ISupportInitialize)(styleList)).EndInit();
        tabSettings.ResumeLayout(false);
        tabFilter.ResumeLayout(false);
        tabFilter.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(fileList)).EndInit();
        toolbarFiles.ResumeLayout(false);
        toolbarFiles.PerformLayout();
        tabLayout.ResumeLayout(false);
        tabLayout.PerformLayout();
        numPrimaryFontSize.EndInit();
        tabMisc.ResumeLayout(false);
        groupBox4.ResumeLayout(false);
        groupBox4.PerformLayout();
        groupBox1.ResumeLayout(false);
        groupBox1.PerformLayout();
        groupBox3.ResumeLayout(false);
        groupBox3.PerformLayout();
        ResumeLayout(false);
    }

    #endregion

    void OnFormLoad(object sender, EventArgs e)
    {
        // The filter-only view keeps just the file tab. The Clear detaches the other pages without
        // disposing them.
        if (filterOnly)
        {
            tabSettings.TabPages.Clear();
            tabSettings.TabPages.Add(tabFilter);
            Text = StringResolver.ResolveString(1755076100);
        }

        // Each Binding ties a column to delegates: a getter that produces the cell value from an
        // AppContext, plus a setter where the cell can be edited.
        Binding<AppContext> titleBinding = new Binding<AppContext>(fileList_title);
        titleBinding.SetGetter(new Binding<AppContext>.ValueGetter(GetFileTitle));
        Binding<AppContext> indexBinding = new Binding<AppContext>(fileList_index);
        indexBinding.SetGetter(new Binding<AppContext>.ValueGetter(GetExtraIndexFlag));
        indexBinding.SetSetter(new Binding<AppContext>.ItemSetter(SetExtraIndexFlag));
        fileList.SetCheckedGetter(new CheckedGetter(IsFileEnabled));
        fileList.SetCheckedSetter(new CheckedSetter(SetFileEnabled));
        fileList.SetRenderer(new DefaultRenderer());
        fileList.SetBehavior(new ListSelectionBehavior(false));
        fileList.ItemActivate += new EventHandler(this.OnFileListItemActivate);
        // Handing the context collection to the list renders one row per context. The same call
        // reloads the list after every add, remove or command.
        fileList.SetObjects(source.GetContexts());

        // The stored sort mode becomes the combo index. Any value outside 0 to Items.Count-1 falls
        // back to 0; for example, 7 with five entries gives 0. SelectedIndexChanged is already
        // wired in InitializeComponent, so this assignment also writes the resulting mode back
        // through OnSettingChanged.
        int sortMode = (int)source.GetDisplaySettings().GetSortMode();
        cmbSortMode.SelectedIndex = sortMode >= 0 && sortMode < cmbSortMode.Items.Count ? sortMode : 0;

        Binding<TextStyle2> blockBinding = new Binding<TextStyle2>(styleList_block);
        blockBinding.SetGetter(new Binding<TextStyle2>.ValueGetter(GetStyleBlockName));
        Binding<TextStyle2> fontBinding = new Binding<TextStyle2>(styleList_font);
        fontBinding.SetGetter(new Binding<TextStyle2>.ValueGetter(GetStyleFontName));
        fontBinding.SetSetter(new Binding<TextStyle2>.ItemSetter(SetStyleFontName));
        Binding<TextStyle2> colorBinding = new Binding<TextStyle2>(styleList_color);
        colorBinding.SetGetter(new Binding<TextStyle2>.ValueGetter(GetStyleColorText));
        styleList.SetCellEditStarting(new CellEditHandler(this.OnCellEditStarting));
        styleList.SetCellEditFinishing(new CellEditHandler(this.OnCellEditFinishing));
        styleList.SetSubItemClickHandler(new EventHandler<SubItemClickEventArgs>(this.OnStyleSubItemClick));
        styleList.SetItemFormatter(new ItemFormatter(this.FormatStyleItem));
        styleList.SetObjects(source.GetDisplaySettings().GetStyles());

        // Color.Transparent marks "no background". In that case the swatch shows the window color
        // and the button is disabled. The checkbox is set before its handler is attached, so this
        // does not write anything back.
        if (source.GetDisplaySettings().GetBackColor() == Color.Transparent)
        {
            btnBackColor.Enabled = false;
            btnBackColor.SetSwatchColor(SystemColors.Window);
            chkNoBackColor.Checked = true;
        }
        else
        {
            btnBackColor.SetSwatchColor(source.GetDisplaySettings().GetBackColor());
        }
        btnBackColor.Click += new EventHandler(OnBackColorClick);
        chkNoBackColor.CheckedChanged += new EventHandler(OnNoBackColorCheckedChanged);
        // Assigning Value raises ValueChanged, which is wired earlier, so the size is written back
        // through OnSettingChanged. A size outside 10 to 4000 makes NumericUpDown throw.
        numPrimaryFontSize.Value = source.GetDisplaySettings().GetFontSize();

        addFinalList.DefaultExt = StringResolver.ResolveString(1755073027);
        addFinalList.InitialDirectory = DictionaryFile.DefaultFolder;
        // A filter without '|' throws, and the token as it stands has none; the added pattern is the dictionary extension.
        addFinalList.Filter = StringResolver.ResolveString(1755076335) + "|*" + System.IO.Path.GetExtension(DictionaryFile.DefaultFilePath);
        btnFolderMenu.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.OnFolderMenuItemClicked);

        // The font handler is attached only after the list is filled. Filling the list therefore
        // does not store a font name.
        UiHelper.FillFontList(cmbFontName, source.GetDisplaySettings().GetFontName(), false);
        cmbFontName.SelectedIndexChanged += new EventHandler(OnFontNameChanged);

        // In each pair below, Checked is set from the stored option before its handler is
        // attached, so loading never writes back.
        chkHistoryUseDict.Checked = source.GetSearchOptions().HistoryUseDictionaries();
        chkHistoryUseDict.CheckedChanged += new EventHandler(OnHistoryUseDictChanged);
        chkHistoryExactMatch.Checked = source.GetSearchOptions().HistoryExactMatch();
        chkHistoryExactMatch.CheckedChanged += new EventHandler(OnHistoryExactMatchChanged);
        chkRemoveZhuyin.Checked = source.GetSearchOptions().GetConversionOptions().RemoveZhuyin();
        chkRemoveZhuyin.CheckedChanged += new EventHandler(OnRemoveZhuyinChanged);
        chkTradChinese.Checked = source.GetSearchOptions().GetConversionOptions().TradChinese();
        chkTradChinese.CheckedChanged += new EventHandler(OnTradChineseChanged);
        chkAutoQuickSearch.Checked = source.GetSearchOptions().GetQuickSearchOptions().AutoExpand();
        chkAutoQuickSearch.CheckedChanged += new EventHandler(OnAutoQuickSearchChanged);
        chkCanonChinese.Checked = source.GetSearchOptions().GetConversionOptions().CanonChinese();
        chkCanonChinese.CheckedChanged += new EventHandler(OnCanonChineseChanged);
        chkAutoClearQuickSearch.Checked = source.GetSearchOptions().GetQuickSearchOptions().AutoClear();
        chkAutoClearQuickSearch.CheckedChanged += new EventHandler(OnAutoClearQuickSearchChanged);
        chkRemoveBujian.Checked = source.GetSearchOptions().GetConversionOptions().RemoveBujian();
        chkRemoveBujian.CheckedChanged += new EventHandler(OnRemoveBujianChanged);
        chkSVTone.Checked = source.GetSearchOptions().GetConversionOptions().SVTone();
        chkSVTone.CheckedChanged += new EventHandler(OnSVToneChanged);
        chkSimplified.Checked = source.GetSearchOptions().GetConversionOptions().Simplified();
        chkSimplified.CheckedChanged += new EventHandler(OnSimplifiedChanged);
    }

    void OnFileListItemActivate(object sender, EventArgs e)
    {
        // The dialog is disposed as soon as ShowDialog returns. The row under focus supplies the
        // context.
        using (DetailsForm details = new DetailsForm())
        {
            details.SetContext(fileList.GetItem(fileList.FocusedItem.Index) as AppContext);
            details.ShowDialog();
        }
    }

    void OnToolbarItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
        ToolStripItem item = e.ClickedItem;
        if (item == btnAddFiles)
        {
            // A cancelled dialog leaves the contexts untouched.
            if (addFinalList.ShowDialog() != DialogResult.OK)
                return;
            try
            {
                // The first file that AddFile rejects stops the loop. Files added before it stay
                // added, and the finally block reloads the list whether or not an error was shown.
                foreach (string fileName in addFinalList.FileNames)
                {
                    source.GetContexts().AddFile(fileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(StringResolver.ResolveString(1755076284) + ex.Message);
            }
            finally
            {
                fileList.SetObjects(source.GetContexts());
            }
        }
        else if (item == btnRemoveFiles)
        {
            // Removal goes through the source collection, not the list view, so the list is
            // reloaded afterwards.
            foreach (AppContext context in fileList.GetSelectedObjects())
            {
                source.GetContexts().RemoveContext(context);
            }
            fileList.SetObjects(source.GetContexts());
        }
        else if (item == btnScanFolder)
        {
            // The loaded count is taken before the scan so that the difference gives the number
            // added. For example, 5 before and 8 after reports 3.
            int added = source.GetContexts().GetLoadedCount();
            if (!UiHelper.Confirm(StringResolver.ResolveString(1755076225)))
                return;
            List<DataFormatException> errors = new List<DataFormatException>();
            // Format errors are collected rather than thrown, so the scan continues. Only the path
            // of the first error is shown.
            source.GetContexts().AddFolder(DictionaryFile.DefaultFolder, true, errors);
            if (errors.Count > 0)
            {
                MessageBox.Show(StringResolver.ResolveString(1755076394) + errors[0].GetPath() + StringResolver.ResolveString(1755076409), StringResolver.ResolveString(1755076578), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            fileList.SetObjects(source.GetContexts());
            added = source.GetContexts().GetLoadedCount() - added;
            if (added > 0)
            {
                UiHelper.ShowInfo(StringResolver.ResolveString(1755076605) + added + StringResolver.ResolveString(1755076556));
                return;
            }
            UiHelper.ShowInfo(StringResolver.ResolveString(1755076567));
        }
        else if (item == btnRunCommand)
        {
            mainForm.ExecuteCommand(StringResolver.ResolveString(1755081650), null);
        }
        else if (item == btnFolderMenu)
        {
            // A click on the split button's arrow only opens the drop-down, which OnSettingChanged
            // rebuilds. The command runs only when the button part itself is pressed.
            if (!btnFolderMenu.ButtonPressed)
                return;
            mainForm.ExecuteCommand(StringResolver.ResolveString(1755081476), null);
            fileList.SetObjects(source.GetContexts());
        }
        else if (item == btnMoveToTop)
        {
            // The selected objects are inserted at index 0 and the view scrolls to the top.
            fileList.InsertObjects(0, fileList.GetSelectedObjects());
            fileList.SetTopIndex(0);
        }
    }

    /// <summary>
    /// Reordering in fileList changes only the view, so closing writes that order into the source
    /// collection.
    /// </summary>
    void OnFormClosed(object sender, FormClosedEventArgs e)
    {
        IList<AppContext> contexts = source.GetContexts();
        // The list's objects are copied out before contexts.Clear() runs. Clearing therefore
        // cannot affect what is read back, even if the view and the source share storage.
        List<AppContext> ordered = new List<AppContext>();
        foreach (AppContext context in fileList.GetObjects())
        {
            ordered.Add(context);
        }
        contexts.Clear();
        foreach (AppContext context in ordered)
        {
            contexts.Add(context);
        }
    }

    /// <summary>
    /// This is a shared handler that dispatches on sender. Each branch returns, so one event
    /// touches one setting.
    /// </summary>
    void OnSettingChanged(object sender, EventArgs e)
    {
        if (sender == numPrimaryFontSize)
        {
            source.GetDisplaySettings().SetFontSize((int)numPrimaryFontSize.Value);
            return;
        }
        if (sender == cmbSortMode)
        {
            source.GetDisplaySettings().SetSortMode((SortMode)cmbSortMode.SelectedIndex);
            return;
        }
        // If the reset is not confirmed, the checks that follow do not match either, and nothing
        // changes.
        if (sender == btnResetStyles && UiHelper.Confirm(StringResolver.ResolveString(1755076540)))
        {
            source.GetDisplaySettings().ResetStyles();
            styleList.SetObjects(source.GetDisplaySettings().GetStyles());
            return;
        }
        // Reached from DropDownOpening. The old entries are cleared first so that each opening
        // lists the current folders once.
        if (sender == btnFolderMenu)
        {
            UiHelper.ClearItems(btnFolderMenu.DropDown.Items);
            MainForm.FillFolderMenu(btnFolderMenu.DropDown.Items, source.GetFolders());
        }
    }

    static object GetFileTitle(AppContext context)
    {
        DictionaryFile file = context.GetFile();
        // A disabled context shows its title with an extra resolved suffix.
        if (!context.IsEnabled())
        {
            return file.GetHeader().GetTitle() + StringResolver.ResolveString(1755076499);
        }
        return file.GetHeader().GetTitle();
    }

    static object GetExtraIndexFlag(AppContext context)
    {
        // A file without the ExtraIndex section always shows false, whatever its stored flag.
        return context.GetFile().HasSection(ItemFlag.ExtraIndex) && context.UseExtraIndex();
    }

    static void SetExtraIndexFlag(AppContext context, object value)
    {
        // Edits to files without the ExtraIndex section are dropped, which matches the getter's
        // forced false.
        if (context.GetFile().HasSection(ItemFlag.ExtraIndex))
        {
            context.SetUseExtraIndex((bool)value);
        }
    }

    static bool IsFileEnabled(object item)
    {
        return ((AppContext)item).IsEnabled();
    }

    /// <summary>
    /// The method returns the state the context really has after the attempt. If SetEnabled throws,
    /// the error is shown and the checkbox keeps the unchanged state.
    /// </summary>
    static bool SetFileEnabled(object item, bool enabled)
    {
        try
        {
            ((AppContext)item).SetEnabled(enabled);
        }
        catch (Exception ex)
        {
            UiHelper.ShowError(ex.Message);
        }
        return ((AppContext)item).IsEnabled();
    }

    static object GetStyleBlockName(TextStyle2 style)
    {
        return BlockCatalog.GetBlockName(style.GetUnihanBlock());
    }

    static object GetStyleFontName(TextStyle2 style)
    {
        return style.GetFontName();
    }

    static void SetStyleFontName(TextStyle2 style, object value)
    {
        style.SetFontName(value as string);
    }

    static object GetStyleColorText(TextStyle2 style)
    {
        // Every row shows the same resolved text as the column header. FormatStyleItem then shows
        // the style's color by painting that text in it.
        return StringResolver.ResolveString(1755084178);
    }

    /// <summary>
    /// Font cells get a drop-down list editor sized to the cell and filled with the style's current
    /// font, using true for FillFontList's last argument (the form's own font list passes false).
    /// </summary>
    void OnCellEditStarting(object sender, ItemEventArgs e)
    {
        if (e.GetSource() == styleList_font)
        {
            ComboBox editor = new ComboBox();
            editor.Bounds = e.GetBounds();
            editor.DropDownStyle = ComboBoxStyle.DropDownList;
            UiHelper.FillFontList(editor, (e.GetKey() as TextStyle2).GetFontName(), true);
            e.TargetControl = editor;
        }
    }

    void OnCellEditFinishing(object sender, ItemEventArgs e)
    {
        if (e.GetSource() == styleList_font)
        {
            ComboBox editor = e.TargetControl as ComboBox;
            // The list's first entry is stored as an empty string, and any other choice as its
            // text. OnFontNameChanged instead maps the first entry to null.
            e.SetTag(editor.SelectedIndex == 0 ? string.Empty : editor.Text);
        }
    }

    void OnStyleSubItemClick(object sender, SubItemClickEventArgs e)
    {
        if (e.GetColumn() == styleList_color)
        {
            TextStyle2 style = e.GetRowObject() as TextStyle2;
            // The dialog opens with the style's current color. Only OK stores the new color and
            // redraws that row.
            options_color.Color = style.GetColor();
            if (options_color.ShowDialog() == DialogResult.OK)
            {
                style.SetColor(options_color.Color);
                styleList.RefreshItem(e.GetItem());
            }
        }
    }

    void FormatStyleItem(ListItem item)
    {
        // Without this line WinForms draws every subitem in the item's style and ignores the
        // per-cell color and font set below.
        item.UseItemStyleForSubItems = false;
        ListViewItem.ListViewSubItem subItem = item.SubItems[styleList_color.Index];
        subItem.ForeColor = (item.GetTag() as TextStyle2).GetColor();
        // The underline check keeps a new Font from being built on each formatting pass once a
        // cell is already underlined.
        if (!subItem.Font.Underline)
        {
            subItem.Font = new Font(subItem.Font, FontStyle.Underline);
        }
        subItem = item.SubItems[styleList_font.Index];
        if (!subItem.Font.Underline)
        {
            subItem.Font = new Font(subItem.Font, FontStyle.Underline);
        }
    }

    void OnBackColorClick(object sender, EventArgs e)
    {
        // The button's current swatch color becomes the background.
        source.GetDisplaySettings().SetBackColor(btnBackColor.GetSwatchColor());
    }

    void OnNoBackColorCheckedChanged(object sender, EventArgs e)
    {
        // Checking stores Transparent and locks the button. Unchecking only unlocks the button and
        // stores nothing until the button is clicked.
        if (chkNoBackColor.Checked)
        {
            source.GetDisplaySettings().SetBackColor(Color.Transparent);
            btnBackColor.Enabled = false;
            return;
        }
        btnBackColor.Enabled = true;
    }

    void OnFolderMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
        // The drop-down closes before the confirmation box so that it does not stay open behind
        // it. The clicked item's ToolTipText is passed as the command argument.
        UiHelper.CloseDropDown(e.ClickedItem);
        if (UiHelper.Confirm(StringResolver.ResolveString(1755074656)))
        {
            mainForm.ExecuteCommand(StringResolver.ResolveString(1755079231), e.ClickedItem.ToolTipText);
            fileList.SetObjects(source.GetContexts());
        }
    }

    void OnFontNameChanged(object sender, EventArgs e)
    {
        // The first entry stores null. Any other entry stores the displayed font name.
        source.GetDisplaySettings().SetFontName(cmbFontName.SelectedIndex == 0 ? null : cmbFontName.Text);
    }

    /// <summary>
    /// This and the handlers below each copy one checkbox state straight into the matching search,
    /// conversion or quick-search option.
    /// </summary>
    void OnHistoryUseDictChanged(object sender, EventArgs e)
    {
        source.GetSearchOptions().SetHistoryUseDictionaries(chkHistoryUseDict.Checked);
    }

    void OnHistoryExactMatchChanged(object sender, EventArgs e)
    {
        source.GetSearchOptions().SetHistoryExactMatch(chkHistoryExactMatch.Checked);
    }

    void OnRemoveZhuyinChanged(object sender, EventArgs e)
    {
        source.GetSearchOptions().GetConversionOptions().SetRemoveZhuyin(chkRemoveZhuyin.Checked);
    }

    void OnTradChineseChanged(object sender, EventArgs e)
    {
        source.GetSearchOptions().GetConversionOptions().SetTradChinese(chkTradChinese.Checked);
    }

    void OnAutoQuickSearchChanged(object sender, EventArgs e)
    {
        source.GetSearchOptions().GetQuickSearchOptions().SetAutoExpand(chkAutoQuickSearch.Checked);
    }

    void OnCanonChineseChanged(object sender, EventArgs e)
    {
        source.GetSearchOptions().GetConversionOptions().SetCanonChinese(chkCanonChinese.Checked);
    }

    void OnAutoClearQuickSearchChanged(object sender, EventArgs e)
    {
        source.GetSearchOptions().GetQuickSearchOptions().SetAutoClear(chkAutoClearQuickSearch.Checked);
    }

    void OnRemoveBujianChanged(object sender, EventArgs e)
    {
        source.GetSearchOptions().GetConversionOptions().SetRemoveBujian(chkRemoveBujian.Checked);
    }

    void OnSVToneChanged(object sender, EventArgs e)
    {
        source.GetSearchOptions().GetConversionOptions().SetSVTone(chkSVTone.Checked);
    }

    void OnSimplifiedChanged(object sender, EventArgs e)
    {
        source.GetSearchOptions().GetConversionOptions().SetSimplified(chkSimplified.Checked);
    }
}
