/*
 * Renders one image per Unicode code point in a chosen font and writes each to an output folder,
 * with a live preview of a single glyph. The Load handler fills the controls from the options
 * returned by GetAgentForm().GetDefaultSettings() and attaches most change handlers only after
 * setting values. StartAction checks the folder and the code-point selection, builds a
 * RenderOptions and passes it to a BackgroundWorker; its DoWork loops over the code points, and
 * the progress and completion handlers update the UI. Preview and export both go through
 * FillUpSettings and ConvertImage, which picks a GDI or GDI+ renderer; the chosen colours live
 * only in the two swatch bitmaps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

public sealed class GlyphExportForm : HideOnCloseForm
{
    #region Private

    IContainer components;
    Label lblFontFamily;
    ComboBox cmbFontFamily;
    Label lblCharSet;
    ComboBox cmbCharSet;
    Button btnForeColor;
    Button btnBackColor;
    CheckBox chkTransparent;
    Label lblOutputDir;
    TextBox txtOutputDir;
    Button btnOutputBrowse;
    CheckBox chkAntialias;
    Label lblWidth;
    NumericUpDown nuWidth;
    Label lblHeight;
    NumericUpDown nuHeight;
    GroupBox grpCodePoints;
    TextBox txtCodePoints;
    RadioButton rdbCodePointRange;
    CheckBox chkHex;
    Label lblCodePointEnd;
    NumericUpDown nuCodePointEnd;
    NumericUpDown nuCodePointStart;
    RadioButton rdbCodePointList;
    Button btnAction;
    GroupBox grpPreview;
    Label lblPreviewCodePointIndex;
    NumericUpDown nuPreviewCodePointIndex;
    ProgressBar forwardProgress;
    Label lblProgress;
    FolderBrowserDialog outputBrowserDialog;
    BackgroundWorker codePointBackWorker;
    ColorDialog colorDialog;
    PictureBox picSimulation;
    Label lblContrast;
    NumericUpDown nuContrast;
    Label lblOffsetX;
    NumericUpDown nuOffsetX;
    Label lblOffsetY;
    NumericUpDown nuOffsetY;
    Label lblFontSize;
    ComboBox cmbFontSize;
    Panel pnlSettings;
    /// <summary>
    /// Created in the Load handler as 14x14 swatches shown on the colour buttons; their inner
    /// pixels are also the only record of the chosen colours, read back by FillUpSettings, so they
    /// must exist before any preview or export runs.
    /// </summary>
    Bitmap foreColorBitmap;
    Bitmap backColorBitmap;

    /// <summary>
    /// Used by the GDI+ renderer when fallback is off: it centres the glyph in the target
    /// rectangle, shows format-control characters as glyphs, keeps GDI+ from drawing missing
    /// characters with another font, and with NoClip lets oversized glyphs run past the rectangle
    /// instead of being cut.
    /// </summary>
    readonly StringFormat noFallbackFormat = new StringFormat
    {
        Alignment = StringAlignment.Center,
        LineAlignment = StringAlignment.Center,
        FormatFlags = StringFormatFlags.DisplayFormatControl
            | StringFormatFlags.NoFontFallback
            | StringFormatFlags.NoWrap
            | StringFormatFlags.NoClip
    };

    /// <summary>
    /// Same layout as noFallbackFormat but without NoFontFallback, so GDI+ may draw characters the
    /// chosen font lacks from another font.
    /// </summary>
    readonly StringFormat fallbackFormat = new StringFormat
    {
        Alignment = StringAlignment.Center,
        LineAlignment = StringAlignment.Center,
        FormatFlags = StringFormatFlags.DisplayFormatControl
            | StringFormatFlags.NoWrap
            | StringFormatFlags.NoClip
    };

    /// <summary>
    /// Creates and positions the controls and hooks up only the action button, the worker events
    /// and Load; other handlers are attached in the Load handler. The decimal int-array form with
    /// the sign bit in the last element gives -500, so both offsets range from -500 to 500.
    /// </summary>
    private void InitializeComponent()
    {
        lblFontFamily = new Label();
        cmbFontFamily = new ComboBox();
        lblCharSet = new Label();
        cmbCharSet = new ComboBox();
        btnForeColor = new Button();
        btnBackColor = new Button();
        chkTransparent = new CheckBox();
        lblOutputDir = new Label();
        txtOutputDir = new TextBox();
        btnOutputBrowse = new Button();
        chkAntialias = new CheckBox();
        lblWidth = new Label();
        nuWidth = new NumericUpDown();
        lblHeight = new Label();
        nuHeight = new NumericUpDown();
        grpCodePoints = new GroupBox();
        txtCodePoints = new TextBox();
        rdbCodePointRange = new RadioButton();
        chkHex = new CheckBox();
        lblCodePointEnd = new Label();
        nuCodePointEnd = new NumericUpDown();
        nuCodePointStart = new NumericUpDown();
        rdbCodePointList = new RadioButton();
        btnAction = new Button();
        grpPreview = new GroupBox();
        picSimulation = new PictureBox();
        lblPreviewCodePointIndex = new Label();
        nuPreviewCodePointIndex = new NumericUpDown();
        lblProgress = new Label();
        forwardProgress = new ProgressBar();
        outputBrowserDialog = new FolderBrowserDialog();
        codePointBackWorker = new BackgroundWorker();
        colorDialog = new ColorDialog();
        lblContrast = new Label();
        nuContrast = new NumericUpDown();
        lblOffsetX = new Label();
        nuOffsetX = new NumericUpDown();
        lblOffsetY = new Label();
        nuOffsetY = new NumericUpDown();
        lblFontSize = new Label();
        cmbFontSize = new ComboBox();
        pnlSettings = new Panel();
        ((ISupportInitialize) nuWidth).BeginInit();
        ((ISupportInitialize) nuHeight).BeginInit();
        grpCodePoints.SuspendLayout();
        ((ISupportInitialize) nuCodePointEnd).BeginInit();
        ((ISupportInitialize) nuCodePointStart).BeginInit();
        grpPreview.SuspendLayout();
        ((ISupportInitialize) picSimulation).BeginInit();
        ((ISupportInitialize) nuPreviewCodePointIndex).BeginInit();
        ((ISupportInitialize) nuContrast).BeginInit();
        ((ISupportInitialize) nuOffsetX).BeginInit();
        ((ISupportInitialize) nuOffsetY).BeginInit();
        pnlSettings.SuspendLayout();
        SuspendLayout();
        //
        // lblFontFamily
        //
        lblFontFamily.AutoSize = true;
        lblFontFamily.Location = new Point(4, 4);
        lblFontFamily.Name = "lblFontFamily";
        lblFontFamily.Size = new Size(41, 12);
        lblFontFamily.TabIndex = 1;
        lblFontFamily.Text = "字体：";
        //
        // cmbFontFamily
        //
        cmbFontFamily.DropDownStyle = ComboBoxStyle.DropDownList;
        cmbFontFamily.Location = new Point(75, 1);
        cmbFontFamily.Name = "cmbFontFamily";
        cmbFontFamily.Size = new Size(211, 20);
        cmbFontFamily.TabIndex = 2;
        //
        // lblCharSet
        //
        lblCharSet.AutoSize = true;
        lblCharSet.Location = new Point(4, 196);
        lblCharSet.Name = "lblCharSet";
        lblCharSet.Size = new Size(65, 12);
        lblCharSet.TabIndex = 22;
        lblCharSet.Text = "字符集编码：";
        //
        // cmbCharSet
        //
        cmbCharSet.DropDownStyle = ComboBoxStyle.DropDownList;
        cmbCharSet.Items.AddRange(new object[] { "ANSI", "UTF16（LE）", "UTF16（BE）" });
        cmbCharSet.Location = new Point(75, 193);
        cmbCharSet.Name = "cmbCharSet";
        cmbCharSet.Size = new Size(211, 20);
        cmbCharSet.TabIndex = 23;
        //
        // btnForeColor
        //
        btnForeColor.Location = new Point(110, 80);
        btnForeColor.Name = "btnForeColor";
        btnForeColor.Size = new Size(100, 23);
        btnForeColor.TabIndex = 9;
        btnForeColor.Text = "字体颜色...";
        btnForeColor.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnForeColor.UseVisualStyleBackColor = true;
        //
        // btnBackColor
        //
        btnBackColor.Location = new Point(4, 80);
        btnBackColor.Name = "btnBackColor";
        btnBackColor.Size = new Size(100, 23);
        btnBackColor.TabIndex = 8;
        btnBackColor.Text = "背景颜色...";
        btnBackColor.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnBackColor.UseVisualStyleBackColor = true;
        //
        // chkTransparent
        //
        chkTransparent.AutoSize = true;
        chkTransparent.Location = new Point(218, 84);
        chkTransparent.Name = "chkTransparent";
        chkTransparent.Size = new Size(72, 16);
        chkTransparent.TabIndex = 10;
        chkTransparent.Text = "透明背景";
        chkTransparent.UseVisualStyleBackColor = true;
        //
        // lblOutputDir
        //
        lblOutputDir.AutoSize = true;
        lblOutputDir.Location = new Point(4, 168);
        lblOutputDir.Name = "lblOutputDir";
        lblOutputDir.Size = new Size(65, 12);
        lblOutputDir.TabIndex = 19;
        lblOutputDir.Text = "输出文件夹：";
        //
        // txtOutputDir
        //
        txtOutputDir.Location = new Point(75, 165);
        txtOutputDir.Name = "txtOutputDir";
        txtOutputDir.Size = new Size(138, 21);
        txtOutputDir.TabIndex = 20;
        //
        // btnOutputBrowse
        //
        btnOutputBrowse.Location = new Point(218, 163);
        btnOutputBrowse.Name = "btnOutputBrowse";
        btnOutputBrowse.Size = new Size(75, 23);
        btnOutputBrowse.TabIndex = 21;
        btnOutputBrowse.Text = "浏览...";
        btnOutputBrowse.UseVisualStyleBackColor = true;
        //
        // chkAntialias
        //
        chkAntialias.AutoSize = true;
        chkAntialias.Location = new Point(75, 28);
        chkAntialias.Name = "chkAntialias";
        chkAntialias.Size = new Size(72, 16);
        chkAntialias.TabIndex = 3;
        chkAntialias.Text = "裁剪空白";
        chkAntialias.UseVisualStyleBackColor = true;
        //
        // lblWidth
        //
        lblWidth.AutoSize = true;
        lblWidth.Location = new Point(4, 111);
        lblWidth.Name = "lblWidth";
        lblWidth.Size = new Size(65, 12);
        lblWidth.TabIndex = 11;
        lblWidth.Text = "宽度／高度：";
        //
        // nuWidth
        //
        nuWidth.Location = new Point(75, 109);
        nuWidth.Name = "nuWidth";
        nuWidth.Size = new Size(56, 21);
        nuWidth.TabIndex = 12;
        //
        // lblHeight
        //
        lblHeight.AutoSize = true;
        lblHeight.Location = new Point(143, 111);
        lblHeight.Name = "lblHeight";
        lblHeight.Size = new Size(65, 12);
        lblHeight.TabIndex = 13;
        lblHeight.Text = "宽度／高度：";
        //
        // nuHeight
        //
        nuHeight.Location = new Point(213, 109);
        nuHeight.Name = "nuHeight";
        nuHeight.Size = new Size(56, 21);
        nuHeight.TabIndex = 14;
        //
        // grpCodePoints
        //
        grpCodePoints.Controls.Add(txtCodePoints);
        grpCodePoints.Controls.Add(rdbCodePointRange);
        grpCodePoints.Controls.Add(chkHex);
        grpCodePoints.Controls.Add(lblCodePointEnd);
        grpCodePoints.Controls.Add(nuCodePointEnd);
        grpCodePoints.Controls.Add(nuCodePointStart);
        grpCodePoints.Controls.Add(rdbCodePointList);
        grpCodePoints.Location = new Point(14, 7);
        grpCodePoints.Name = "grpCodePoints";
        grpCodePoints.Size = new Size(294, 163);
        grpCodePoints.TabIndex = 0;
        grpCodePoints.TabStop = false;
        grpCodePoints.Text = "Unicode 码点范围";
        //
        // txtCodePoints
        //
        txtCodePoints.AcceptsReturn = true;
        txtCodePoints.Location = new Point(24, 42);
        txtCodePoints.Multiline = true;
        txtCodePoints.Name = "txtCodePoints";
        txtCodePoints.ScrollBars = ScrollBars.Vertical;
        txtCodePoints.Size = new Size(260, 71);
        txtCodePoints.TabIndex = 1;
        //
        // rdbCodePointRange
        //
        rdbCodePointRange.AutoSize = true;
        rdbCodePointRange.Location = new Point(6, 119);
        rdbCodePointRange.Name = "rdbCodePointRange";
        rdbCodePointRange.Size = new Size(131, 16);
        rdbCodePointRange.TabIndex = 2;
        rdbCodePointRange.TabStop = true;
        rdbCodePointRange.Text = "码点列表（多于3个则采纳）：";
        rdbCodePointRange.UseVisualStyleBackColor = true;
        //
        // chkHex
        //
        chkHex.AutoSize = true;
        chkHex.Location = new Point(24, 141);
        chkHex.Name = "chkHex";
        chkHex.Size = new Size(96, 16);
        chkHex.TabIndex = 6;
        chkHex.Text = "16进制码点表现";
        chkHex.UseVisualStyleBackColor = true;
        //
        // lblCodePointEnd
        //
        lblCodePointEnd.AutoSize = true;
        lblCodePointEnd.Location = new Point(205, 121);
        lblCodePointEnd.Name = "lblCodePointEnd";
        lblCodePointEnd.Size = new Size(17, 12);
        lblCodePointEnd.TabIndex = 4;
        lblCodePointEnd.Text = "到：";
        //
        // nuCodePointEnd
        //
        nuCodePointEnd.Location = new Point(228, 119);
        nuCodePointEnd.Name = "nuCodePointEnd";
        nuCodePointEnd.Size = new Size(56, 21);
        nuCodePointEnd.TabIndex = 5;
        //
        // nuCodePointStart
        //
        nuCodePointStart.Location = new Point(143, 119);
        nuCodePointStart.Name = StringResolver.ResolveString(1755065349);
        nuCodePointStart.Size = new Size(56, 21);
        nuCodePointStart.TabIndex = 3;
        //
        // rdbCodePointList
        //
        rdbCodePointList.AutoSize = true;
        rdbCodePointList.Location = new Point(6, 20);
        rdbCodePointList.Name = "rdbCodePointList";
        rdbCodePointList.Size = new Size(83, 16);
        rdbCodePointList.TabIndex = 0;
        rdbCodePointList.TabStop = true;
        rdbCodePointList.Text = "码点范围：奎";
        rdbCodePointList.UseVisualStyleBackColor = true;
        //
        // btnAction
        //
        btnAction.Image = ImageResources.Bitmap29();
        btnAction.Location = new Point(230, 402);
        btnAction.Name = "btnAction";
        btnAction.Size = new Size(75, 23);
        btnAction.TabIndex = 26;
        btnAction.Text = "开始转换";
        btnAction.TextImageRelation = TextImageRelation.ImageBeforeText;
        btnAction.UseVisualStyleBackColor = true;
        btnAction.Click += StartAction;
        //
        // grpPreview
        //
        grpPreview.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        grpPreview.Controls.Add(picSimulation);
        grpPreview.Controls.Add(lblPreviewCodePointIndex);
        grpPreview.Controls.Add(nuPreviewCodePointIndex);
        grpPreview.Location = new Point(314, 7);
        grpPreview.Name = "grpPreview";
        grpPreview.Size = new Size(306, 425);
        grpPreview.TabIndex = 27;
        grpPreview.TabStop = false;
        grpPreview.Text = "预览";
        //
        // picSimulation
        //
        picSimulation.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        picSimulation.BackColor = Color.Transparent;
        picSimulation.BorderStyle = BorderStyle.FixedSingle;
        picSimulation.Location = new Point(8, 42);
        picSimulation.Name = "picSimulation";
        picSimulation.Size = new Size(292, 377);
        picSimulation.SizeMode = PictureBoxSizeMode.CenterImage;
        picSimulation.TabIndex = 12;
        picSimulation.TabStop = false;
        //
        // lblPreviewCodePointIndex
        //
        lblPreviewCodePointIndex.AutoSize = true;
        lblPreviewCodePointIndex.Location = new Point(6, 22);
        lblPreviewCodePointIndex.Name = "lblPreviewCodePointIndex";
        lblPreviewCodePointIndex.Size = new Size(65, 12);
        lblPreviewCodePointIndex.TabIndex = 0;
        lblPreviewCodePointIndex.Text = "码点索引：";
        //
        // nuPreviewCodePointIndex
        //
        nuPreviewCodePointIndex.Enabled = false;
        nuPreviewCodePointIndex.Location = new Point(77, 20);
        nuPreviewCodePointIndex.Name = "nuPreviewCodePointIndex";
        nuPreviewCodePointIndex.Size = new Size(56, 21);
        nuPreviewCodePointIndex.TabIndex = 1;
        //
        // lblProgress
        //
        lblProgress.AutoSize = true;
        lblProgress.Location = new Point(11, 407);
        lblProgress.Name = "lblProgress";
        lblProgress.Size = new Size(41, 12);
        lblProgress.TabIndex = 24;
        lblProgress.Text = "进度：";
        //
        // forwardProgress
        //
        forwardProgress.Location = new Point(82, 402);
        forwardProgress.Name = "forwardProgress";
        forwardProgress.Size = new Size(138, 23);
        forwardProgress.Style = ProgressBarStyle.Continuous;
        forwardProgress.TabIndex = 25;
        //
        // codePointBackWorker
        //
        codePointBackWorker.WorkerReportsProgress = true;
        codePointBackWorker.WorkerSupportsCancellation = true;
        codePointBackWorker.DoWork += DoConvertImage;
        codePointBackWorker.ProgressChanged += ConvertProgressChanged;
        codePointBackWorker.RunWorkerCompleted += ConvertCompleted;
        //
        // colorDialog
        //
        colorDialog.FullOpen = true;
        //
        // lblContrast
        //
        lblContrast.AutoSize = true;
        lblContrast.Location = new Point(174, 204);
        lblContrast.Name = "lblContrast";
        lblContrast.Size = new Size(41, 12);
        lblContrast.TabIndex = 4;
        lblContrast.Text = "字号：";
        //
        // nuContrast
        //
        nuContrast.Enabled = false;
        nuContrast.Location = new Point(213, 27);
        nuContrast.Maximum = new decimal(new int[] { 12, 0, 0, 0 });
        nuContrast.Name = "nuContrast";
        nuContrast.Size = new Size(56, 21);
        nuContrast.TabIndex = 5;
        //
        // lblOffsetX
        //
        lblOffsetX.AutoSize = true;
        lblOffsetX.Location = new Point(4, 138);
        lblOffsetX.Name = "lblOffsetX";
        lblOffsetX.Size = new Size(65, 12);
        lblOffsetX.TabIndex = 15;
        lblOffsetX.Text = "X／Y 偏移：";
        //
        // nuOffsetX
        //
        nuOffsetX.Location = new Point(75, 136);
        nuOffsetX.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
        nuOffsetX.Minimum = new decimal(new int[] { 500, 0, 0, -2147483648 });
        nuOffsetX.Name = "nuOffsetX";
        nuOffsetX.Size = new Size(56, 21);
        nuOffsetX.TabIndex = 16;
        //
        // lblOffsetY
        //
        lblOffsetY.AutoSize = true;
        lblOffsetY.Location = new Point(143, 138);
        lblOffsetY.Name = "lblOffsetY";
        lblOffsetY.Size = new Size(65, 12);
        lblOffsetY.TabIndex = 17;
        lblOffsetY.Text = "X／Y 偏移：";
        //
        // nuOffsetY
        //
        nuOffsetY.Location = new Point(213, 136);
        nuOffsetY.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
        nuOffsetY.Minimum = new decimal(new int[] { 500, 0, 0, -2147483648 });
        nuOffsetY.Name = "nuOffsetY";
        nuOffsetY.Size = new Size(56, 21);
        nuOffsetY.TabIndex = 18;
        //
        // lblFontSize
        //
        lblFontSize.AutoSize = true;
        lblFontSize.Location = new Point(4, 57);
        lblFontSize.Name = "lblFontSize";
        lblFontSize.Size = new Size(65, 12);
        lblFontSize.TabIndex = 6;
        lblFontSize.Text = "渲染对比度：";
        //
        // cmbFontSize
        //
        cmbFontSize.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14" });
        cmbFontSize.Location = new Point(75, 54);
        cmbFontSize.Name = "cmbFontSize";
        cmbFontSize.Size = new Size(56, 20);
        cmbFontSize.TabIndex = 7;
        //
        // pnlSettings
        //
        pnlSettings.Controls.Add(lblFontSize);
        pnlSettings.Controls.Add(lblFontFamily);
        pnlSettings.Controls.Add(lblOffsetY);
        pnlSettings.Controls.Add(nuWidth);
        pnlSettings.Controls.Add(lblOffsetX);
        pnlSettings.Controls.Add(nuOffsetX);
        pnlSettings.Controls.Add(nuContrast);
        pnlSettings.Controls.Add(nuHeight);
        pnlSettings.Controls.Add(nuOffsetY);
        pnlSettings.Controls.Add(cmbFontFamily);
        pnlSettings.Controls.Add(cmbFontSize);
        pnlSettings.Controls.Add(lblCharSet);
        pnlSettings.Controls.Add(cmbCharSet);
        pnlSettings.Controls.Add(btnForeColor);
        pnlSettings.Controls.Add(lblHeight);
        pnlSettings.Controls.Add(btnBackColor);
        pnlSettings.Controls.Add(lblWidth);
        pnlSettings.Controls.Add(chkTransparent);
        pnlSettings.Controls.Add(chkAntialias);
        pnlSettings.Controls.Add(lblOutputDir);
        pnlSettings.Controls.Add(btnOutputBrowse);
        pnlSettings.Controls.Add(txtOutputDir);
        pnlSettings.Location = new Point(12, 175);
        pnlSettings.Name = StringResolver.ResolveString(1755065869);
        pnlSettings.Size = new Size(296, 221);
        pnlSettings.TabIndex = 28;
        //
        // GlyphExportForm
        //
        AcceptButton = btnAction;
        AutoScaleDimensions = new SizeF(6F, 12F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(632, 444);
        Controls.Add(lblContrast);
        Controls.Add(lblProgress);
        Controls.Add(forwardProgress);
        Controls.Add(grpPreview);
        Controls.Add(btnAction);
        Controls.Add(grpCodePoints);
        Controls.Add(pnlSettings);
        Name = "ConvertImageForm";
        Text = "转图片生成小工具";
        Load += GlyphExportFormLoad;
        ((ISupportInitialize) nuWidth).EndInit();
        ((ISupportInitialize) nuHeight).EndInit();
        grpCodePoints.ResumeLayout(false);
        grpCodePoints.PerformLayout();
        ((ISupportInitialize) nuCodePointEnd).EndInit();
        ((ISupportInitialize) nuCodePointStart).EndInit();
        grpPreview.ResumeLayout(false);
        grpPreview.PerformLayout();
        ((ISupportInitialize) picSimulation).EndInit();
        ((ISupportInitialize) nuPreviewCodePointIndex).EndInit();
        ((ISupportInitialize) nuContrast).EndInit();
        ((ISupportInitialize) nuOffsetX).EndInit();
        ((ISupportInitialize) nuOffsetY).EndInit();
        pnlSettings.ResumeLayout(false);
        pnlSettings.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion

    public GlyphExportForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Disposes the designer container if present, then lets the base form release its own
    /// resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void GlyphExportFormLoad(object sender, EventArgs e)
    {
        Icon = UiHelper.ToIcon(ImageResources.Bitmap10());

        // These defaults seed every control below; StartAction later fetches them again as the
        // base for the export options.
        RenderOptions settings = GetAgentForm().GetDefaultSettings();
        // Checking the radio before subscribing keeps its handler from firing during setup. Both
        // radios share the group box, so switching to either one changes this button's Checked,
        // and one handler covers both directions.
        rdbCodePointList.Checked = true;
        rdbCodePointList.CheckedChanged += rdbCodePointList_CheckedChanged;
        foreColorBitmap = new Bitmap(14, 14);
        PaintColorSwatch(foreColorBitmap, settings.ForeColor);
        btnForeColor.Image = foreColorBitmap;
        backColorBitmap = new Bitmap(14, 14);
        PaintColorSwatch(backColorBitmap, settings.BackColor);
        btnBackColor.Image = backColorBitmap;
        txtCodePoints.TextChanged += UnicodePointRangeTextChanged;
        UiHelper.FillFontList(cmbFontFamily, settings.FontFamily, false);
        // Raising Minimum to 0x20 also lifts the default value of 0 up to 0x20; 0x10FFFF is the
        // highest Unicode code point.
        nuCodePointStart.Minimum = nuCodePointEnd.Minimum = new decimal(0x20);
        nuCodePointStart.Maximum = nuCodePointEnd.Maximum = new decimal(0x10ffff);
        chkHex.CheckedChanged += chkHex_CheckedChanged;
        UiHelper.SetValue(cmbFontSize, NumberText.ToDecimalString(settings.FontSize));
        cmbCharSet.SelectedIndexChanged += cmbCharSet_SelectedIndexChanged;
        chkTransparent.CheckedChanged += chkTransparent_CheckedChanged;
        btnBackColor.Click += btnBackColor_Click;
        btnForeColor.Click += btnForeColor_Click;
        chkAntialias.CheckedChanged += chkAntialias_CheckedChanged;
        // Set after its handler is attached, so the transparency checkbox matches the loaded
        // charset. An unrecognised CharSet text selects index 0.
        cmbCharSet.SelectedIndex = settings.CharSet == "ANSI"
            ? 0
            : settings.CharSet == "UTF16（LE）"
                ? 1
                : settings.CharSet == "UTF16（BE）"
                    ? 2
                    : 0;
        nuWidth.Minimum = nuHeight.Minimum = new decimal(10);
        nuWidth.Maximum = nuHeight.Maximum = new decimal(1000);
        UiHelper.SetValue(nuWidth, settings.ImageSize.Width);
        UiHelper.SetValue(nuHeight, settings.ImageSize.Height);
        UiHelper.SetValue(nuOffsetX, settings.ImageOffset.X);
        UiHelper.SetValue(nuOffsetY, settings.ImageOffset.Y);
        UiHelper.SetValue(nuContrast, settings.Contrast);
        // Assigned after their CheckedChanged handlers are attached, so nuContrast and the
        // background colour button follow the loaded values.
        chkAntialias.Checked = settings.Antialias;
        chkTransparent.Checked = settings.UseTransparent;
        // A stored folder that no longer exists is dropped, leaving the box empty so StartAction
        // asks for one.
        if (Directory.Exists(settings.OutputDirectory))
        {
            txtOutputDir.Text = settings.OutputDirectory;
        }
        // Preview handlers are attached last, so the SetValue calls above render nothing. For each
        // range bound the index limits are recomputed before the preview, in subscription order.
        nuWidth.ValueChanged += PreviewForm;
        nuHeight.ValueChanged += PreviewForm;
        nuCodePointEnd.ValueChanged += UpdatePreviewIndexRange;
        nuCodePointEnd.ValueChanged += PreviewForm;
        nuCodePointStart.ValueChanged += UpdatePreviewIndexRange;
        nuCodePointStart.ValueChanged += PreviewForm;
        nuOffsetX.ValueChanged += PreviewForm;
        nuOffsetY.ValueChanged += PreviewForm;
        nuContrast.ValueChanged += PreviewForm;
        cmbFontSize.TextChanged += PreviewForm;
        nuPreviewCodePointIndex.ValueChanged += PreviewForm;
        chkAntialias.CheckedChanged += PreviewForm;
        chkTransparent.CheckedChanged += PreviewForm;
        cmbFontFamily.SelectedIndexChanged += PreviewForm;
        btnOutputBrowse.Click += Browse;
    }

    private void PreviewForm(object sender, EventArgs e)
    {
        PreviewImage();
    }

    /// <summary>
    /// In list mode the index is enabled only when there is text, and its top is the number of
    /// parsed code points. In range mode it runs from 1 to the inclusive range size, e.g. start
    /// 0x41 and end 0x5A give 26.
    /// </summary>
    private void UpdatePreviewIndexRange(object sender, EventArgs e)
    {
        if (rdbCodePointList.Checked)
        {
            nuPreviewCodePointIndex.Enabled = txtCodePoints.TextLength > 0;
            if (nuPreviewCodePointIndex.Enabled)
            {
                nuPreviewCodePointIndex.Minimum = new decimal(1);
                nuPreviewCodePointIndex.Maximum = CodePointParser.Parse(txtCodePoints.Text).Length;
            }
        }
        else
        {
            nuPreviewCodePointIndex.Enabled = true;
            nuPreviewCodePointIndex.Minimum = new decimal(1);
            nuPreviewCodePointIndex.Maximum = nuCodePointEnd.Value - nuCodePointStart.Value + 1;
        }
    }

    /// <summary>
    /// On a 14x14 bitmap the outline covers pixels 0 to 13 and the fill is 12x12 from (1,1), the
    /// pixel FillUpSettings reads back as the stored colour.
    /// </summary>
    private void PaintColorSwatch(Bitmap bitmap, Color color)
    {
        using (var g = Graphics.FromImage(bitmap))
        using (var brush = new SolidBrush(color))
        {
            g.DrawRectangle(Pens.DarkGray, 0, 0, bitmap.Width - 1, bitmap.Height - 1);
            g.FillRectangle(brush, 1, 1, bitmap.Width - 2, bitmap.Height - 2);
        }
    }

    /// <summary>
    /// Acts as both start and stop: while the worker runs, a click only requests cancellation,
    /// which the render loops check after each code point.
    /// </summary>
    private void StartAction(object sender, EventArgs e)
    {
        if (codePointBackWorker.IsBusy)
        {
            codePointBackWorker.CancelAsync();
            return;
        }
        // A folder box that is empty or holds only whitespace stops the export with a message.
        if (txtOutputDir.Text.Trim().Length == 0)
        {
            UiHelper.ShowError("请指定输出文件夹。");
            return;
        }
        if (!Directory.Exists(txtOutputDir.Text))
        {
            if (!UiHelper.Confirm("输出文件夹不存在。是否需要自动创建？"))
            {
                return;
            }
            // If creating the folder fails, the error is shown and the export does not start.
            try
            {
                Directory.CreateDirectory(txtOutputDir.Text);
            }
            catch (Exception ex)
            {
                UiHelper.ShowError(ex.Message);
                return;
            }
        }
        int count;
        IEnumerable<int> indexes;
        if (rdbCodePointRange.Checked)
        {
            // The bounds are inclusive, as in the preview; the count also becomes the progress bar maximum.
            count = (int) (nuCodePointEnd.Value - nuCodePointStart.Value) + 1;
            if (count < 1)
            {
                return;
            }
            indexes = new IndexRange(StringResolver.ResolveString(1755065984), (int) nuCodePointStart.Value, count);
        }
        else
        {
            // In list mode an empty parse result or a zero count both return without any message.
            int[] selectedCodePoints = CodePointParser.Parse(txtCodePoints.Text);
            if (!CollectionHelper.HasItems(selectedCodePoints))
            {
                return;
            }
            var pointCollection = new MaterializedList<int>(selectedCodePoints);
            count = pointCollection.Count;
            if (count == 0)
            {
                return;
            }
            indexes = pointCollection;
        }
        // Starting from the defaults means properties not set here or in FillUpSettings, such as
        // ImageFormat and PixelFormat, keep their default values.
        RenderOptions settings = GetAgentForm().GetDefaultSettings();
        settings.SetCodePoints(indexes);
        // Any index other than 0 or 1 is written as the big-endian UTF16 name.
        settings.CharSet = cmbCharSet.SelectedIndex == 0
            ? "ANSI"
            : cmbCharSet.SelectedIndex == 1
                ? "UTF16（LE）"
                : "UTF16（BE）";
        settings.OutputDirectory = txtOutputDir.Text;
        FillUpSettings(settings);
        // Each code point reports progress once, so the bar's Maximum is the code-point count.
        forwardProgress.Value = 0;
        forwardProgress.Maximum = count;
        // Inputs stay disabled until ConvertCompleted, so the options cannot change during a run.
        grpCodePoints.Enabled = pnlSettings.Enabled = false;
        btnAction.Text = "停止";
        btnAction.Image = ImageResources.Bitmap33();
        // The options travel as the worker argument; DoConvertImage reads them back from
        // e.Argument.
        codePointBackWorker.RunWorkerAsync(settings);
    }

    /// <summary>
    /// Runs on the worker thread. One bitmap of the configured size and pixel format is reused for
    /// every code point and disposed when the loop ends or is cancelled; an exception reaches
    /// ConvertCompleted as e.Error.
    /// </summary>
    private void DoConvertImage(object sender, DoWorkEventArgs e)
    {
        var settings = (RenderOptions) e.Argument;
        using (var buffer = new Bitmap(settings.ImageSize.Width, settings.ImageSize.Height, settings.PixelFormat))
        {
            ConvertImage(settings, buffer, false);
        }
    }

    /// <summary>
    /// Ignores the reported percentage and advances by one per call, so with Maximum equal to the
    /// count the bar fills after the last code point.
    /// </summary>
    private void ConvertProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        forwardProgress.Increment(1);
    }

    /// <summary>
    /// Runs after normal end, cancellation or failure alike; it shows only an error's message and
    /// restores the inputs and the start button in each case.
    /// </summary>
    private void ConvertCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        if (e.Error != null) UiHelper.ShowError(e.Error.Message);
        grpCodePoints.Enabled = pnlSettings.Enabled = true;
        btnAction.Text = "开始转换";
        btnAction.Image = ImageResources.Bitmap29();
    }

    /// <summary>
    /// Renders exactly one code point. In range mode it is start + index - 1, e.g. start 0x41 and
    /// index 3 give 0x43; an empty list shows a space (0x20); otherwise the indexed entry of the
    /// parsed list is used.
    /// </summary>
    private void PreviewImage()
    {
        int[] codePoints;
        if (rdbCodePointRange.Checked)
        {
            codePoints = new[]
            {
                (int) (nuPreviewCodePointIndex.Value + nuCodePointStart.Value - 1)
            };
        }
        else if (txtCodePoints.Text.Length < 1)
        {
            codePoints = new[]
            {
                0x20
            };
        }
        else
        {
            codePoints = new[]
            {
                CodePointParser.Parse(txtCodePoints.Text)[(int) nuPreviewCodePointIndex.Value - 1]
            };
        }
        // A fresh RenderOptions is used here rather than the defaults; FillUpSettings then
        // supplies the font, colour, size and offset values the renderers read.
        var settings = new RenderOptions();
        settings.SetCodePoints(codePoints);
        FillUpSettings(settings);
        settings.CharSet = "ANSI";
        // The previous preview bitmap is disposed before it is replaced, so repeated previews do
        // not keep old bitmaps alive.
        if (picSimulation.Image != null)
        {
            picSimulation.Image.Dispose();
        }
        Size size = settings.ImageSize;
        var bitmap = new Bitmap(size.Width, size.Height);
        ConvertImage(settings, bitmap, true);
        picSimulation.Image = bitmap;
    }

    /// <summary>
    /// Shared by export and preview, so both render with the same control values. Choosing the
    /// first entry of the font list turns on font fallback.
    /// </summary>
    private void FillUpSettings(RenderOptions globalSettings)
    {
        globalSettings.UseFontFallback = cmbFontFamily.SelectedIndex == 0;
        globalSettings.FontFamily = cmbFontFamily.Text;
        // The swatch bitmaps are the only store of the chosen colours. Pixel (1,1) sits just
        // inside the 1-px gray border drawn by PaintColorSwatch.
        globalSettings.ForeColor = foreColorBitmap.GetPixel(1, 1);
        globalSettings.BackColor = backColorBitmap.GetPixel(1, 1);
        globalSettings.UseTransparent = chkTransparent.Checked;
        // The Maximum of 12 on nuContrast keeps the value inside the
        // range GDI+ accepts for TextContrast.
        globalSettings.Contrast = (byte) nuContrast.Value;
        // Entry 0 of cmbFontSize stands for automatic size and maps to 0. Typed text that does not
        // parse also becomes 0.
        globalSettings.FontSize = cmbFontSize.SelectedIndex == 0 ? 0 : NumberText.ParseInt(cmbFontSize.Text, 0);
        globalSettings.Antialias = chkAntialias.Checked;
        // The control limits keep the size within 10 to 1000 and the offset within -500 to 500
        // pixels.
        globalSettings.ImageSize = new Size((int) nuWidth.Value, (int) nuHeight.Value);
        globalSettings.ImageOffset = new Point((int) nuOffsetX.Value, (int) nuOffsetY.Value);
    }

    private void ConvertImage(RenderOptions settings, Bitmap bitmap, bool preview)
    {
        Font systemFont = null;
        try
        {
            // A throwaway 20-point Font tests the family name. When fallback is off and the
            // created font reports a different name, GDI+ substituted another family, so the GDI
            // renderer is used with the requested name.
            systemFont = new Font(settings.FontFamily, 20F);
            if (!settings.UseFontFallback && string.Compare(systemFont.Name, settings.FontFamily, StringComparison.OrdinalIgnoreCase) != 0)
            {
                RenderWithGdi(settings, bitmap, preview);
                return;
            }
        }
        catch (Exception)
        {
            // A failure while creating the test font also routes to the GDI renderer.
            RenderWithGdi(settings, bitmap, preview);
            return;
        }
        finally
        {
            // Runs on every path, including the early returns, so the test font is always
            // released.
            if (systemFont != null)
            {
                systemFont.Dispose();
            }
        }
        // GDI+ is reached only when the test font kept its name or fallback is on.
        RenderWithGdiPlus(settings, bitmap, preview);
    }

    /// <summary>
    /// Draws each code point with the GDI font wrapper into an off-screen buffer, then moves the
    /// buffer onto the bitmap. A FontSize below 1 makes the font height equal the bitmap height.
    /// </summary>
    private void RenderWithGdi(RenderOptions settings, Bitmap bitmap, bool preview)
    {
        var bounds = new Rectangle(settings.ImageOffset.X, settings.ImageOffset.Y, bitmap.Width, bitmap.Height);
        int fontSize = (settings.FontSize < 1) ? bitmap.Height : settings.FontSize;
        using (Graphics graphics = Graphics.FromImage(bitmap))
        using (var font = new FontHandle(settings.FontFamily, fontSize, settings.Antialias))
        {
            string text = char.ConvertFromUtf32(CollectionHelper.GetFirst(settings.GetCodePoints()));
            foreach (int codePoint in settings.GetCodePoints())
            {
                // Each code point starts from a fully transparent bitmap.
                graphics.Clear(Color.Transparent);
                text = char.ConvertFromUtf32(codePoint);
                using (var context = new BufferedGraphicsContext())
                using (BufferedGraphics headlessGraphics = context.Allocate(graphics, new Rectangle(Point.Empty, bounds.Size)))
                {
                    headlessGraphics.Graphics.Clear(settings.BackColor);
                    var textSize = new Size();
                    // The HDC taken for measuring is released at once, because GDI+ calls on that
                    // Graphics fail while its HDC is held.
                    NativeGdi.GetTextSize(headlessGraphics.Graphics.GetHdc(), font, text, ref textSize);
                    headlessGraphics.Graphics.ReleaseHdc();
                    // Centres the text in the bounds, e.g. 64x64 bounds and 40x50 text give
                    // (12,7), then shifts it by ImageOffset.
                    var point = textSize.IsEmpty
                        ? bounds.Location
                        : new Point((bounds.Width - textSize.Width) >> 1, (bounds.Height - textSize.Height) >> 1);
                    point.Offset(settings.ImageOffset);
                    GdiPainter.DrawTextAtPointWithBackground(headlessGraphics.Graphics, font, char.ConvertFromUtf32(codePoint), settings.ForeColor, settings.BackColor, point);
                    // With transparency the buffer is copied through the native call using
                    // BackColor, and both HDCs are released in finally even if it throws;
                    // otherwise Render copies the buffer onto the bitmap's Graphics.
                    if (settings.UseTransparent)
                    {
                        nint hdc = graphics.GetHdc();
                        nint bufferHdc = headlessGraphics.Graphics.GetHdc();
                        try
                        {
                            NativeGdi.CopyBitmapTransparent(bufferHdc, hdc, bounds.Size, settings.BackColor);
                        }
                        finally
                        {
                            graphics.ReleaseHdc();
                            headlessGraphics.Graphics.ReleaseHdc();
                        }
                    }
                    else
                    {
                        headlessGraphics.Render();
                    }
                }
                // The preview renders a single code point, with no
                // saving and no progress. Only the export run reports progress, writes files and
                // checks for cancellation.
                if (!preview)
                {
                    codePointBackWorker.ReportProgress(1);
                    // Progress is reported before the file is written; code points whose char
                    // value is whitespace write no file but still advance the bar. The name joins
                    // the decimal code point, a resolved string and the CharSet text.
                    if (!char.IsWhiteSpace((char) codePoint))
                    {
                        bitmap.Save(LinkBuilder.Combine(settings.OutputDirectory, codePoint + StringResolver.ResolveString(1755066003) + settings.CharSet), settings.ImageFormat);
                    }
                    if (codePointBackWorker.CancellationPending)
                    {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sizes the font once from the first code point, then draws every code point with that size
    /// into the reused bitmap.
    /// </summary>
    private void RenderWithGdiPlus(RenderOptions settings, Bitmap bitmap, bool preview)
    {
        var bounds = new Rectangle(settings.ImageOffset.X, settings.ImageOffset.Y, bitmap.Width, bitmap.Height);
        using (Graphics graphics = Graphics.FromImage(bitmap))
        using (var brush = new SolidBrush(settings.ForeColor))
        using (var font = new Font(settings.FontFamily, 100F, GraphicsUnit.Pixel))
        {
            // TextContrast is applied only to antialiased text; the single-bit mode ignores the
            // contrast value.
            if (settings.Antialias)
            {
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                graphics.TextContrast = settings.Contrast;
            }
            else
            {
                graphics.TextRenderingHint = TextRenderingHint.SingleBitPerPixel;
            }
            string text = char.ConvertFromUtf32(CollectionHelper.GetFirst(settings.GetCodePoints()));
            // The first code point is measured at 100 px. With automatic size the font scales so
            // the line height fills the image, e.g. height 64 and a measured 120 give 100*64/120 ≈
            // 53.3 px.
            SizeF sizeF = graphics.MeasureString(text, font);
            float fontSize = (settings.FontSize < 1)
                ? (100f*(float) settings.ImageSize.Height/sizeF.Height)
                : settings.FontSize;
            StringFormat format = settings.UseFontFallback ? fallbackFormat : noFallbackFormat;
            // With transparency each code point starts from fully transparent pixels instead of
            // the background colour.
            Color color = settings.UseTransparent ? Color.Transparent : settings.BackColor;
            using (var font2 = new Font(settings.FontFamily, fontSize, GraphicsUnit.Pixel))
            {
                foreach (int codePoint in settings.GetCodePoints())
                {
                    graphics.Clear(color);
                    text = char.ConvertFromUtf32(codePoint);
                    try
                    {
                        // Draws into a rectangle the size of the bitmap, shifted by ImageOffset
                        // and centred by the chosen format; the catch below rethrows the exception
                        // unchanged.
                        graphics.DrawString(text, font2, brush, bounds, format);
                    }
                    // ReSharper disable RedundantCatchClause
                    catch (Exception)
                    {
                        throw;
                    }
                    // ReSharper restore RedundantCatchClause
                    if (!preview)
                    {
                        // Same export steps as in RenderWithGdi: progress, a file unless the char
                        // value is whitespace, then the cancellation check.
                        codePointBackWorker.ReportProgress(1);
                        if (!char.IsWhiteSpace((char) codePoint))
                        {
                            bitmap.Save(LinkBuilder.Combine(settings.OutputDirectory, codePoint + StringResolver.ResolveString(1755066003) + settings.CharSet), settings.ImageFormat);
                        }
                        if (codePointBackWorker.CancellationPending)
                        {
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Enables the list box only in list mode, then refreshes the index limits and the preview.
    /// </summary>
    private void rdbCodePointList_CheckedChanged(object sender, EventArgs e)
    {
        txtCodePoints.Enabled = rdbCodePointList.Checked;
        UpdatePreviewIndexRange(sender, e);
        PreviewForm(sender, e);
    }

    private void UnicodePointRangeTextChanged(object sender, EventArgs e)
    {
        UpdatePreviewIndexRange(sender, e);
        PreviewForm(sender, e);
    }

    /// <summary>
    /// Changes only how the bounds are displayed; their values stay the same.
    /// </summary>
    private void chkHex_CheckedChanged(object sender, EventArgs e)
    {
        nuCodePointStart.Hexadecimal = nuCodePointEnd.Hexadecimal = chkHex.Checked;
    }

    private void cmbCharSet_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The UTF16 (BE) entry turns transparency off and unchecks it, which also re-enables the
        // background colour button through chkTransparent_CheckedChanged.
        chkTransparent.Enabled = cmbCharSet.SelectedIndex != 2;
        if (!chkTransparent.Enabled)
        {
            chkTransparent.Checked = false;
        }
    }

    private void chkTransparent_CheckedChanged(object sender, EventArgs e)
    {
        // A transparent background ignores BackColor in the GDI+ path, so its button is disabled.
        btnBackColor.Enabled = !chkTransparent.Checked;
    }

    private void btnForeColor_Click(object sender, EventArgs e)
    {
        // Repainting the swatch is what changes the stored colour; cancelling the dialog keeps the
        // old one.
        if (colorDialog.ShowDialog() == DialogResult.OK)
        {
            PaintColorSwatch(foreColorBitmap, colorDialog.Color);
            PreviewImage();
        }
    }

    private void btnBackColor_Click(object sender, EventArgs e)
    {
        if (colorDialog.ShowDialog() == DialogResult.OK)
        {
            PaintColorSwatch(backColorBitmap, colorDialog.Color);
            PreviewImage();
        }
    }

    private void chkAntialias_CheckedChanged(object sender, EventArgs e)
    {
        // Contrast only feeds TextContrast in the antialiased GDI+ path, so it is editable only
        // when the box is checked.
        nuContrast.Enabled = chkAntialias.Checked;
    }

    private void Browse(object sender, EventArgs e)
    {
        if (outputBrowserDialog.ShowDialog() == DialogResult.OK)
        {
            // The chosen path is only copied into the box; StartAction checks it again when the
            // export starts.
            txtOutputDir.Text = outputBrowserDialog.SelectedPath;
        }
    }
}
