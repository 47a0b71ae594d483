/*
 * Lets the user choose a radical from a tile list, a residual stroke count or range,
 * simplified/traditional flags and a set of Unihan blocks, then lists the matching characters.
 * Search turns the controls into a SearchCriteria via GetSearchCriteria, reads the selected
 * radical's BlockTable one stroke count at a time, drops characters by variant relation and block,
 * and fills the results list. The Load handler must run first, since it loads the tables and wires
 * most events; the isProgramChanging flag stops the block checkbox handlers from triggering each
 * other. On the results tab, sort order, workspace filters and a local any-of filter list only
 * reshape what is already listed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

public sealed partial class AnnotatedCharacterBrowser : HideOnCloseForm {
	/// <summary>
	/// Set while code changes controls itself, so the block and radio-button handlers return early
	/// instead of triggering each other or starting extra searches.
	/// </summary>
	bool isProgramChanging;

	XmlIntValue sortOrderSetting;

	/// <summary>
	/// Number of the radical chosen in searchbox; Search uses it directly as an index into indexes.
	/// </summary>
	int selectedRadical;
	BlockTable[] indexes;

	IContainer components;
	ItemListView searchbox;
	ListColumn stroke;
	CharacterListView results;
	CheckBox checkAllBlocks;
	Label labelAvailibleSets;
	ListView listViewAvailibleSets;
	ColumnHeader blockColumn;
	TabControl tabControl;
	TabPage tabSearchOptions;
	TabPage tabSearchResults;
	Label labelSearchResultsCount;
	TextBox textBoxSearchResultsCount;
	Button buttonSearch;
	Button buttonCopy;
	CheckBox checkBoxTraditional;
	CheckBox checkBoxSimplified;
	GlyphPreview highlightedUnihanCharacter;
	Label labelStroke;
	NumericUpDown numericUpDownStroke2;
	NumericUpDown numericUpDownStroke1;
	Label labelTo;
	Label labelRadicalResidualStroke;
	RadioButton radioButtonStroke2;
	RadioButton radioButtonStroke1;
	Label labelRadical;
	Panel panelStroke;
	TextBox textBoxRadicalStroke;
	Label labelPut;
	CheckBox checkBoxHidePinyin;
	ContextMenuStrip contextMenuStripFilters;
	ToolStrip toolStrip;
	ToolStripLabel toolStripLabel;
	ToolStripComboBox toolStripComboBox;
	ToolStripDropDownButton toolStripFilter;
	ToolStripDropDownButton toolStripAddFilterToTab;
	Label labelSortBy;
	Button buttonRadicalStrokeDown;
	Button buttonRadicalStrokeUp;

	/// <summary>
	/// Options picked from the add-filter drop-down; the predicate built in
	/// toolStripAddFilterToTab_DropDownItemClicked reads this list each time it runs, so later
	/// edits take effect without building a new one.
	/// </summary>
	List<FilterOption<bool>> filtersApplied = new List<FilterOption<bool>>();

	public AnnotatedCharacterBrowser() {
		InitializeComponent();
		this.Icon = UiHelper.ToIcon(ImageResources.Bitmap25());
	}

	/// <summary>
	/// If loading the rule tables throws, the error is shown and the form closed; indexes then
	/// stays null and the method returns before any handler is wired, so no search can index into a
	/// missing table.
	/// </summary>
	void AnnotatedCharacterBrowser_Load(object sender, EventArgs e) {
		this.sortOrderSetting = GetWorkspace().GetOptions().GetSortOrderSetting();
		try {
			this.indexes = ResourceData.LoadRules();
		}
		catch (Exception ex) {
			UiHelper.ShowError(ex.Message);
			UiHelper.CloseForm(this);
		}

		if (this.indexes == null) {
			return;
		}
		
		this.isProgramChanging = true;

		// The stroke column shows each CharacterInfo's number, sorts by its sort key and labels
		// groups with the radical caption built below.
		Binding<CharacterInfo> binding = new Binding<CharacterInfo>(stroke);
		binding.SetGetter(new Binding<CharacterInfo>.ValueGetter(AnnotatedCharacterBrowser.SelectNumber));
		binding.SetKeySelector(new Binding<CharacterInfo>.SortKeySelector(AnnotatedCharacterBrowser.SelectSortKey));
		stroke.SetLabelFormatter(new LabelFormatter(AnnotatedCharacterBrowser.MakeStrokeColumnCaptionItem));
		stroke.SetFormatter(new FormatDelegate(AnnotatedCharacterBrowser.MakeStrokeColumnItemCount));

		checkBoxSimplified.Checked = true;
		checkBoxTraditional.Checked = true;
		
		// The block items are added while no ItemChecked handler is attached yet, so checking them
		// all does not start searches.
		foreach(string s in BlockCatalog.GetBlockNames()) {
			listViewAvailibleSets.Items.Add(s).Checked = true;
		}

		checkAllBlocks.Checked = true;

		checkBoxHidePinyin.Checked = GetWorkspace().GetGlyphSource().GetHidePinyin();

		highlightedUnihanCharacter.SetSource(GetWorkspace().GetGlyphSource());

		searchbox.SetEntryProvider(new BlockStrokeCounts(GetWorkspace().GetGlyphSource(), indexes));
		searchbox.SetObjects(CharacterInfo.GetAll());
		// Subscription order matters: selectedRadical must be updated by this handler before
		// searchTab_Commit runs Search with it.
		searchbox.SelectedIndexChanged += new EventHandler(searchbox_SelectedIndexChanged);
		searchbox.SelectedIndexChanged += new EventHandler(searchTab_Commit);
		searchbox.ItemActivate += new EventHandler(buttonSearch_Click);
		checkBoxSimplified.CheckedChanged += new EventHandler(searchTab_Commit);
		checkBoxTraditional.CheckedChanged += new EventHandler(searchTab_Commit);
		numericUpDownStroke2.ValueChanged += new EventHandler(numericUpDownStroke_ValueChanged);
		numericUpDownStroke1.ValueChanged += new EventHandler(numericUpDownStroke_ValueChanged);
		numericUpDownStroke2.ValueChanged += new EventHandler(searchTab_Commit);
		numericUpDownStroke1.ValueChanged += new EventHandler(searchTab_Commit);
		radioButtonStroke2.CheckedChanged += new EventHandler(this.radioButtonStroke_CheckedChanged);
		radioButtonStroke1.CheckedChanged += new EventHandler(this.radioButtonStroke_CheckedChanged);
		checkAllBlocks.CheckedChanged += new EventHandler(checkAllBlocks_CheckedChanged);
		listViewAvailibleSets.ItemChecked += new ItemCheckedEventHandler(this.listViewAvailibleSets_ItemChecked);
		buttonRadicalStrokeUp.Click += new EventHandler(buttonRadicalStrokeUp_Click);
		buttonRadicalStrokeDown.Click += new EventHandler(buttonRadicalStrokeDown_Click);
		results.ItemActivate += new EventHandler(results_ItemActivate);
		results.SetComparer(new ResultComparer());
		results.SetSource(GetWorkspace());
		toolStripComboBox.SelectedIndexChanged += new EventHandler(toolStripComboBox_SelectedIndexChanged);
		// The combo box handler is already attached, so restoring the stored index here also
		// applies that grouping to results.
		UiHelper.SetSelectedIndex(toolStripComboBox.ComboBox, sortOrderSetting.StoredValue());
		buttonCopy.Click += new EventHandler(buttonCopy_Click);

		contextMenuStripFilters.ShowImageMargin = false;
		contextMenuStripFilters.ShowCheckMargin = true;

		this.isProgramChanging = false;
	}

	/// <summary>
	/// Both radio buttons raise CheckedChanged on a switch; only the one being checked acts,
	/// enabling the upper bound just in range mode.
	/// </summary>
	void radioButtonStroke_CheckedChanged(object sender, EventArgs e) {
		if(isProgramChanging || !((RadioButton) sender).Checked) {
			return;
		}
		this.isProgramChanging = true;
		this.numericUpDownStroke2.Enabled = radioButtonStroke2.Checked;
		this.isProgramChanging = false;
	}

	/// <summary>
	/// Keeps stroke1 no greater than stroke2. In single-value mode, or when stroke1 is raised past
	/// stroke2, stroke2 is set to stroke1; e.g. 3..5 with stroke1 set to 7 becomes 7..7. Lowering
	/// stroke2 to 2 under stroke1 of 3 pulls stroke1 down to 2.
	/// </summary>
	void numericUpDownStroke_ValueChanged(object sender, EventArgs e) {
		if(radioButtonStroke1.Checked || sender == numericUpDownStroke1 && this.numericUpDownStroke1.Value > this.numericUpDownStroke2.Value) {
			this.numericUpDownStroke2.Value = this.numericUpDownStroke1.Value;
			return;
		}
		if(sender == numericUpDownStroke2 && this.numericUpDownStroke2.Value < this.numericUpDownStroke1.Value) {
			this.numericUpDownStroke1.Value = this.numericUpDownStroke2.Value;
		}
	}

	/// <summary>
	/// A RadioButton sender that is being unchecked is ignored; any other change searches only when
	/// the workspace has auto search on.
	/// </summary>
	void searchTab_Commit(object sender, EventArgs e) {
		RadioButton radioButton = sender as RadioButton;
		if(radioButton != null && !radioButton.Checked) {
			return;
		}
		if (!GetWorkspace().GetOptions().IsAutoSearchEnabled()) {
			return;
		}
		Search();
	}

	/// <summary>
	/// Invalid criteria show a message and leave the previous results untouched.
	/// </summary>
	void Search() {
		SearchCriteria searchCriteria = GetSearchCriteria();
		if(!searchCriteria.IsValid()) {
			MessageBox.Show(StringResolver.ResolveString(1755074595));
			return;
		}
		// Re-applies the ordering rule to the controls so they agree with the range just read; if
		// that changes a value, the controls' ValueChanged handlers run as well.
		numericUpDownStroke_ValueChanged(numericUpDownStroke1, null);
		List<ResultItem> allowedResults = new List<ResultItem>();
		BlockTable blockTable = indexes[searchCriteria.blockIndex];
		// The range is inclusive: strokes 2..4 read the table's lists for 2, 3 and 4, and a null
		// list means no characters with that count.
		for(int i = searchCriteria.strokeStart; i <= searchCriteria.strokeEnd; i++) {
			int[] charactersWithResidual = blockTable.GetCharacters(i);
			if(charactersWithResidual == null) {
				continue;
			}
			foreach(int utf32 in charactersWithResidual) {
				// A character is kept only if HasRelation is false for the chosen variant mode and
				// its block is one of the checked blocks; with no blocks checked nothing passes.
				if(ResourceData.HasRelation(utf32, (CharacterVariant) searchCriteria.variantMode) || Array.IndexOf(searchCriteria.blockFilters, BlockCatalog.GetBlock(utf32)) == -1) {
					continue;
				}
				allowedResults.Add(new ResultItem(utf32, i));
			}
		}
		results.SetObjects(allowedResults);
		// The count is taken from visible items, so tab filters already on results lower it.
		textBoxSearchResultsCount.Text = results.GetVisibleItems().Count.ToString();
	}

	/// <summary>
	/// Opens the focused result in the main window; each result is a CodePoint, so its code point
	/// is passed on.
	/// </summary>
	void results_ItemActivate(object sender, EventArgs e) {
		(GetMainWindow() as MainForm).ShowCharacter(
		  ((CodePoint) results.GetItem(results.FocusedItem.Index)).GetCodePoint(), false);
	}

	/// <summary>
	/// With single-value mode the end equals the start. A reversed range is swapped, so 8..5 is
	/// searched as 5..8.
	/// </summary>
	SearchCriteria GetSearchCriteria() {
		SearchCriteria args = new SearchCriteria();
		args.blockIndex = this.selectedRadical;
		args.strokeStart = (int) numericUpDownStroke1.Value;
		args.strokeEnd = radioButtonStroke2.Checked ? (int) numericUpDownStroke2.Value : args.strokeStart;
		if(args.strokeStart > args.strokeEnd) {
			int tmp = args.strokeStart;
			args.strokeStart = args.strokeEnd;
			args.strokeEnd = tmp;
		}
		System.Windows.Forms.ListView.CheckedListViewItemCollection checkedItems = listViewAvailibleSets.CheckedItems;
		args.blockFilters = new Dict.UnihanBlock[checkedItems.Count];
		for(int i = 0; i < args.blockFilters.Length; i++) {
			args.blockFilters[i] = BlockCatalog.ParseBlock(checkedItems[i].Text);
		}
		// Both or neither checked gives 0, only simplified 1, only traditional 2.
		args.variantMode = (byte) (checkBoxSimplified.Checked && checkBoxTraditional.Checked ? 0
		  : checkBoxSimplified.Checked ? 1 : checkBoxTraditional.Checked ? 2 : 0);
		return args;
	}

	/// <summary>
	/// Copies the master checkbox state to every block, with the flag set so the per-item handler
	/// neither recomputes the tri-state nor searches once per item; a single search follows at the
	/// end.
	/// </summary>
	void checkAllBlocks_CheckedChanged(object sender, EventArgs e) {
		if(isProgramChanging) {
			return;
		}
		isProgramChanging = true;
		CheckBox checkbox = sender as CheckBox;
		ListView.ListViewItemCollection items = listViewAvailibleSets.Items;
		foreach(ListViewItem lvi in items) {
			lvi.Checked = checkbox.Checked;
		}
		if (GetWorkspace().GetOptions().IsAutoSearchEnabled()) {
			Search();
		}
		isProgramChanging = false;
	}

	/// <summary>
	/// Derives the master checkbox from the items: all checked gives Checked, none Unchecked,
	/// otherwise Indeterminate (e.g. 3 of 5). The flag keeps that assignment from pushing its state
	/// back onto every item.
	/// </summary>
	void listViewAvailibleSets_ItemChecked(object sender, ItemCheckedEventArgs e) {
		if(isProgramChanging) {
			return;
		}
		isProgramChanging = true;
		ListView listview = sender as ListView;
		CheckBox checkbox = checkAllBlocks;
		int numbersChecked = listview.CheckedItems.Count;
		if(numbersChecked == listview.Items.Count) {
			checkbox.CheckState = CheckState.Checked;
		}
		else if(numbersChecked == 0) {
			checkbox.CheckState = CheckState.Unchecked;
		}
		else {
			checkbox.CheckState = CheckState.Indeterminate;
		}
		if (GetWorkspace().GetOptions().IsAutoSearchEnabled()) {
			Search();
		}
		isProgramChanging = false;
	}

	/// <summary>
	/// An explicit search runs regardless of the auto-search option and then shows the results tab.
	/// </summary>
	void buttonSearch_Click(object sender, EventArgs e) {
		Search();
		tabControl.SelectedTab = tabSearchResults;
	}

	static object SelectNumber(CharacterInfo info) {
		return info.GetNumber();
	}

	static object SelectSortKey(CharacterInfo info) {
		return info.GetSortKey();
	}

	/// <summary>
	/// Builds the caption from the radical's first character, then its name, then any remaining
	/// characters: characters "AB" and name "N" give "ANB". It expects at least one character.
	/// </summary>
	static string MakeStrokeColumnCaptionItem(object stroke) {
		CharacterInfo info = CharacterInfo.FromNumber((int) stroke);
		return info.GetCharacters().Substring(0, 1) + info.GetName() + (info.GetCharacters().Length > 1 ? info.GetCharacters().Substring(1) : string.Empty);
	}

	static string MakeStrokeColumnItemCount(object stroke) {
		return stroke.ToString() + StringResolver.ResolveString(1755075119);
	}

	private void textBoxRadicalStrokeResidual_TextChanged(object sender, EventArgs e) {
		// The resolved string is removed before matching and put back in front only on the
		// text-match path below, so typing it or not gives the same filter.
		string text = textBoxRadicalStroke.Text.Replace(StringResolver.ResolveString(1755084316), string.Empty).Trim().ToLowerInvariant();
		searchbox.SetFilter(MakeRadicalStrokeResidualSearchPredicate(text));
	}

	/// <summary>
	/// Empty text gives null. A number from 1 to 17 filters by stroke count. Otherwise the text is
	/// parsed as a code point: inside a CJK block it filters by that character's entry, or gives
	/// null if there is no entry; outside any CJK block it falls back to text matching.
	/// </summary>
	PredicateFilter MakeRadicalStrokeResidualSearchPredicate(string text) {
		SearchTerm term = new SearchTerm();
		term.searchText = text;
		if(string.IsNullOrEmpty(term.searchText)) {
			return null;
		}
		term.strokeCountValue = NumberText.ParseInt(term.searchText, 0);

		if(term.strokeCountValue > 0 && term.strokeCountValue < 18) {
			return new PredicateFilter(new Predicate<object>(term.MatchesStrokeCount));
		}
		int utf32 = CodePointParser.Parse(term.searchText);

		if(BlockCatalog.GetBlock(utf32) != Dict.UnihanBlock.NoneCjk) {
			FilterState state = new FilterState();
			state.searchTerm = term;
			state.filter = ResourceData.GetEntry(utf32);
			if(state.filter != null) {
				return new PredicateFilter(new Predicate<object>(state.Matches));
			}
			return null;
		}
		term.searchText = StringResolver.ResolveString(1755084316) + term.searchText;
		return new PredicateFilter(new Predicate<object>(term.MatchesText));
	}

	/// <summary>
	/// The flag is stored on the shared glyph source, and searchbox is redrawn to apply it.
	/// </summary>
	private void checkBoxHidePinyin_CheckedChanged(object sender, EventArgs e) {
		GetWorkspace().GetGlyphSource().SetHidePinyin(checkBoxHidePinyin.Checked);
		searchbox.Refresh();
	}

	/// <summary>
	/// Rebuilt on each opening from the filter options of active contexts only; a tick means the
	/// option is among results' active filters, and the Tag carries the option to the click
	/// handler.
	/// </summary>
	private void toolStripFilter_DropDownOpening(object sender, EventArgs e) {
		ToolStripItemCollection items = toolStripFilter.DropDownItems;
		UiHelper.ClearItems(items);
		foreach(AppContext context in GetWorkspace().GetContexts()) {
			if(!context.IsActive()) {
				continue;
			}
			foreach(FilterOption<bool> option in context.GetFilterOptions()) {
				var ddmi = new ToolStripMenuItem(option.GetName());
				ddmi.Checked = results.GetProvider().GetActiveFilters().Contains(option);
				ddmi.Tag = option;
				items.Add(ddmi);
			}
		}
	}

	/// <summary>
	/// Items do not toggle themselves on click, so Checked still holds the state from before the
	/// click: a ticked option is removed, an unticked one added.
	/// </summary>
	private void toolStripFilter_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
		ToolStripMenuItem ddmi = e.ClickedItem as ToolStripMenuItem;
		FilterOption<bool> option = ddmi.Tag as FilterOption<bool>;
		if(ddmi.Checked) {
			results.GetProvider().GetActiveFilters().Remove(option);
		}
		else {
			results.GetProvider().GetActiveFilters().Add(option);
		}
		results.Refresh();
	}

	/// <summary>
	/// Same rebuild as the filter menu, but ticks reflect filtersApplied for this tab.
	/// </summary>
	private void toolStripAddFilterToTab_DropDownOpening(object sender, EventArgs e) {
		ToolStripItemCollection items = toolStripAddFilterToTab.DropDown.Items;
		UiHelper.ClearItems(items);
		foreach(AppContext context in GetWorkspace().GetContexts()) {
			if(!context.IsActive()) {
				continue;
			}
			foreach(FilterOption<bool> option in context.GetFilterOptions()) {
				var ddmi = new ToolStripMenuItem(option.GetName());
				ddmi.Checked = filtersApplied.Contains(option);
				ddmi.Tag = option;
				items.Add(ddmi);
			}
		}
	}

	/// <summary>
	/// Checked holds the state from before the click. Removing the last option clears the filter;
	/// otherwise the current filter is set again so it is re-evaluated against the changed list.
	/// </summary>
	private void toolStripAddFilterToTab_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
		ToolStripMenuItem tsmi = e.ClickedItem as ToolStripMenuItem;
		FilterOption<bool> option = tsmi.Tag as FilterOption<bool>;
		if(tsmi.Checked) {
			filtersApplied.Remove(option);
			if (filtersApplied.Count == 0) {
				results.SetFilter(null);
			} else {
				results.SetFilter(results.GetFilter());
			}
		}
		else {
			filtersApplied.Add(option);
			if(filtersApplied.Count == 1) {
				// Created once, when the first option is added; an item stays visible if any
				// option in filtersApplied matches its code point.
				results.SetFilter(new PredicateFilter(new Predicate<object>(delegate(object item) {
					CodePoint codePoint = item as CodePoint;
					foreach(FilterOption<bool> filter in filtersApplied) {
						if(filter.Matches(codePoint.GetCodePoint())) {
							return true;
						}
					}
					return false;
				})));
			}
			else {
				results.SetFilter(results.GetFilter());
			}
		}
		// The count and redraw follow every change, so the shown count matches the filtered list.
		textBoxSearchResultsCount.Text = results.GetVisibleItems().Count.ToString();
		results.Refresh();
	}

	/// <summary>
	/// Redraws the preview and radical list and recomputes result tile sizes when shared display
	/// settings change.
	/// </summary>
	protected override void RefreshContents() {
		this.highlightedUnihanCharacter.Refresh();
		this.searchbox.Refresh();
		this.results.RefreshTileSize();
	}

	protected override void Dispose(bool disposing) {
		if(disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Creates and lays out the controls; only a few events are wired here, most in the Load
	/// handler. buttonSearch is the AcceptButton, so Enter both searches and switches tabs.
	/// </summary>
	void InitializeComponent() {
		this.components = new Container();
		this.searchbox = new ItemListView();
		this.stroke = new ListColumn();
		this.checkAllBlocks = new CheckBox();
		this.labelAvailibleSets = new Label();
		this.results = new CharacterListView();
		this.listViewAvailibleSets = new ListView();
		this.blockColumn = new ColumnHeader();
		this.tabControl = new TabControl();
		this.tabSearchOptions = new TabPage();
		this.labelSortBy = new Label();
		this.checkBoxHidePinyin = new CheckBox();
		this.textBoxRadicalStroke = new TextBox();
		this.labelPut = new Label();
		this.tabSearchResults = new TabPage();
		this.toolStrip = new ToolStrip();
		this.toolStripLabel = new ToolStripLabel();
		this.toolStripComboBox = new ToolStripComboBox();
		this.contextMenuStripFilters = new ContextMenuStrip(this.components);
		this.labelSearchResultsCount = new Label();
		this.textBoxSearchResultsCount = new TextBox();
		this.checkBoxTraditional = new CheckBox();
		this.checkBoxSimplified = new CheckBox();
		this.highlightedUnihanCharacter = new GlyphPreview();
		this.labelStroke = new Label();
		this.numericUpDownStroke2 = new NumericUpDown();
		this.numericUpDownStroke1 = new NumericUpDown();
		this.labelTo = new Label();
		this.labelRadicalResidualStroke = new Label();
		this.radioButtonStroke2 = new RadioButton();
		this.radioButtonStroke1 = new RadioButton();
		this.labelRadical = new Label();
		this.panelStroke = new Panel();
		this.buttonRadicalStrokeUp = new Button();
		this.buttonRadicalStrokeDown = new Button();
		this.buttonSearch = new Button();
		this.buttonCopy = new Button();
		this.toolStripFilter = new ToolStripDropDownButton();
		this.toolStripAddFilterToTab = new ToolStripDropDownButton();
		((ISupportInitialize)(this.searchbox)).BeginInit();
		((ISupportInitialize)(this.results)).BeginInit();
		this.tabControl.SuspendLayout();
		this.tabSearchOptions.SuspendLayout();
		this.tabSearchResults.SuspendLayout();
		this.toolStrip.SuspendLayout();
		((ISupportInitialize)(this.numericUpDownStroke2)).BeginInit();
		((ISupportInitialize)(this.numericUpDownStroke1)).BeginInit();
		this.panelStroke.SuspendLayout();
		this.SuspendLayout();
		// 
		// searchbox
		// 
		this.searchbox.GetListColumns().Add(this.stroke);
		this.searchbox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.searchbox.GetColumnHeaders().AddRange(new ColumnHeader[] { this.stroke });
		this.searchbox.HeaderStyle = ColumnHeaderStyle.None;
		this.searchbox.Location = new Point(6, 55);
		this.searchbox.MultiSelect = false;
		this.searchbox.Name = StringResolver.ResolveString(1755074568);
		this.searchbox.OwnerDraw = true;
		this.searchbox.Size = new Size(415, 255);
		this.searchbox.TabIndex = 0;
		this.searchbox.TileSize = new Size(64, 64);
		this.searchbox.UseCompatibleStateImageBehavior = false;
		this.searchbox.SetUseFiltering(true);
		this.searchbox.SetView(View.Tile);
		// 
		// stroke
		// 
		this.stroke.SetCellBounds(null);
		this.stroke.Text = StringResolver.ResolveString(1755070945);
		this.stroke.SetMinimumWidth(80);
		// 
		// checkAllBlocks
		// 
		this.checkAllBlocks.AutoSize = true;
		this.checkAllBlocks.Location = new Point(142, 189);
		this.checkAllBlocks.Name = StringResolver.ResolveString(1755084836);
		this.checkAllBlocks.Size = new Size(48, 16);
		this.checkAllBlocks.TabIndex = 7;
		this.checkAllBlocks.Text = StringResolver.ResolveString(1755084813);
		this.checkAllBlocks.UseVisualStyleBackColor = true;
		// 
		// labelAvailibleSets
		// 
		this.labelAvailibleSets.AutoSize = true;
		this.labelAvailibleSets.Location = new Point(10, 190);
		this.labelAvailibleSets.Name = StringResolver.ResolveString(1755081752);
		this.labelAvailibleSets.Size = new Size(41, 12);
		this.labelAvailibleSets.TabIndex = 5;
		this.labelAvailibleSets.Text = StringResolver.ResolveString(1755084871);
		// 
		// results
		// 
		this.results.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.results.SetShowNames(false);
		this.results.Location = new Point(6, 32);
		this.results.Name = StringResolver.ResolveString(1755079052);
		this.results.OwnerDraw = true;
		this.results.Size = new Size(415, 278);
		this.results.TabIndex = 0;
		this.results.TileSize = new Size(64, 64);
		this.results.UseCompatibleStateImageBehavior = false;
		this.results.SetUseFiltering(true);
		this.results.SetView(View.Tile);
		// 
		// listViewAvailibleSets
		// 
		this.listViewAvailibleSets.CheckBoxes = true;
		this.listViewAvailibleSets.Columns.AddRange(new ColumnHeader[] { this.blockColumn });
		this.listViewAvailibleSets.Location = new Point(12, 209);
		this.listViewAvailibleSets.Name = StringResolver.ResolveString(1755080394);
		this.listViewAvailibleSets.ShowGroups = false;
		this.listViewAvailibleSets.Size = new Size(178, 99);
		this.listViewAvailibleSets.TabIndex = 6;
		this.listViewAvailibleSets.UseCompatibleStateImageBehavior = false;
		this.listViewAvailibleSets.View = View.List;
		// 
		// blockColumn
		// 
		this.blockColumn.Width = 100;
		// 
		// tabControl
		// 
		this.tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.tabControl.Controls.Add(this.tabSearchOptions);
		this.tabControl.Controls.Add(this.tabSearchResults);
		this.tabControl.Location = new Point(196, 35);
		this.tabControl.Name = StringResolver.ResolveString(1755076729);
		this.tabControl.SelectedIndex = 0;
		this.tabControl.Size = new Size(435, 347);
		this.tabControl.TabIndex = 8;
		// 
		// tabSearchOptions
		// 
		this.tabSearchOptions.Controls.Add(this.labelSortBy);
		this.tabSearchOptions.Controls.Add(this.checkBoxHidePinyin);
		this.tabSearchOptions.Controls.Add(this.textBoxRadicalStroke);
		this.tabSearchOptions.Controls.Add(this.labelPut);
		this.tabSearchOptions.Controls.Add(this.searchbox);
		this.tabSearchOptions.Location = new Point(4, 22);
		this.tabSearchOptions.Name = StringResolver.ResolveString(1755074590);
		this.tabSearchOptions.Padding = new Padding(3);
		this.tabSearchOptions.Size = new Size(427, 321);
		this.tabSearchOptions.TabIndex = 0;
		this.tabSearchOptions.Text = StringResolver.ResolveString(1755082610);
		this.tabSearchOptions.UseVisualStyleBackColor = true;
		// 
		// labelSortBy
		// 
		this.labelSortBy.AutoSize = true;
		this.labelSortBy.Location = new Point(147, 9);
		this.labelSortBy.Name = StringResolver.ResolveString(1755082102);
		this.labelSortBy.Size = new Size(233, 12);
		this.labelSortBy.TabIndex = 4;
		this.labelSortBy.Text = StringResolver.ResolveString(1755074797);
		// 
		// checkBoxHidePinyin
		// 
		this.checkBoxHidePinyin.AutoSize = true;
		this.checkBoxHidePinyin.Location = new Point(8, 33);
		this.checkBoxHidePinyin.Name = StringResolver.ResolveString(1755074782);
		this.checkBoxHidePinyin.Size = new Size(120, 16);
		this.checkBoxHidePinyin.TabIndex = 3;
		this.checkBoxHidePinyin.Text = StringResolver.ResolveString(1755074725);
		this.checkBoxHidePinyin.UseVisualStyleBackColor = true;
		this.checkBoxHidePinyin.CheckedChanged += new EventHandler(this.checkBoxHidePinyin_CheckedChanged);
		// 
		// textBoxRadicalStroke
		// 
		this.textBoxRadicalStroke.Location = new Point(77, 6);
		this.textBoxRadicalStroke.Name = StringResolver.ResolveString(1755074700);
		this.textBoxRadicalStroke.Size = new Size(64, 21);
		this.textBoxRadicalStroke.TabIndex = 2;
		this.textBoxRadicalStroke.TextChanged += new EventHandler(this.textBoxRadicalStrokeResidual_TextChanged);
		// 
		// labelPut
		// 
		this.labelPut.AutoSize = true;
		this.labelPut.Location = new Point(6, 9);
		this.labelPut.Name = StringResolver.ResolveString(1755081866);
		this.labelPut.Size = new Size(65, 12);
		this.labelPut.TabIndex = 1;
		this.labelPut.Text = StringResolver.ResolveString(1755074927);
		// 
		// tabSearchResults
		// 
		this.tabSearchResults.Controls.Add(this.results);
		this.tabSearchResults.Controls.Add(this.toolStrip);
		this.tabSearchResults.Location = new Point(4, 22);
		this.tabSearchResults.Name = StringResolver.ResolveString(1755074940);
		this.tabSearchResults.Padding = new Padding(3);
		this.tabSearchResults.Size = new Size(427, 321);
		this.tabSearchResults.TabIndex = 1;
		this.tabSearchResults.Text = StringResolver.ResolveString(1755084945);
		this.tabSearchResults.UseVisualStyleBackColor = true;
		// 
		// toolStrip
		// 
		this.toolStrip.Items.AddRange(new ToolStripItem[] {
			this.toolStripLabel,
			this.toolStripComboBox,
			this.toolStripFilter,
			this.toolStripAddFilterToTab});
		this.toolStrip.Location = new Point(3, 3);
		this.toolStrip.Name = StringResolver.ResolveString(1755079841);
		this.toolStrip.Size = new Size(421, 25);
		this.toolStrip.TabIndex = 4;
		this.toolStrip.Text = StringResolver.ResolveString(1755079841);
		// 
		// toolStripLabel
		// 
		this.toolStripLabel.Name = StringResolver.ResolveString(1755079971);
		this.toolStripLabel.Size = new Size(68, 22);
		this.toolStripLabel.Text = StringResolver.ResolveString(1755085164);
		// 
		// toolStripComboBox
		// 
		this.toolStripComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		this.toolStripComboBox.Items.AddRange(new object[] {
			StringResolver.ResolveString(1755085181),
			StringResolver.ResolveString(1755085091)});
		this.toolStripComboBox.Name = StringResolver.ResolveString(1755085116);
		this.toolStripComboBox.Size = new Size(121, 25);
		// 
		// contextMenuStripFilters
		// 
		this.contextMenuStripFilters.Name = StringResolver.ResolveString(1755085308);
		this.contextMenuStripFilters.OwnerItem = this.toolStripFilter;
		this.contextMenuStripFilters.Size = new Size(61, 4);
		this.contextMenuStripFilters.ItemClicked += new ToolStripItemClickedEventHandler(this.toolStripFilter_DropDownItemClicked);
		// 
		// labelSearchResultsCount
		// 
		this.labelSearchResultsCount.AutoSize = true;
		this.labelSearchResultsCount.Location = new Point(600, 11);
		this.labelSearchResultsCount.Name = StringResolver.ResolveString(1755081968);
		this.labelSearchResultsCount.Size = new Size(17, 12);
		this.labelSearchResultsCount.TabIndex = 12;
		this.labelSearchResultsCount.Text = StringResolver.ResolveString(1755074892);
		// 
		// textBoxSearchResultsCount
		// 
		this.textBoxSearchResultsCount.Location = new Point(535, 8);
		this.textBoxSearchResultsCount.Name = StringResolver.ResolveString(1755084880);
		this.textBoxSearchResultsCount.ReadOnly = true;
		this.textBoxSearchResultsCount.Size = new Size(59, 21);
		this.textBoxSearchResultsCount.TabIndex = 11;
		// 
		// checkBoxTraditional
		// 
		this.checkBoxTraditional.AutoSize = true;
		this.checkBoxTraditional.Location = new Point(66, 167);
		this.checkBoxTraditional.Name = StringResolver.ResolveString(1755085011);
		this.checkBoxTraditional.Size = new Size(48, 16);
		this.checkBoxTraditional.TabIndex = 4;
		this.checkBoxTraditional.Text = StringResolver.ResolveString(1755084965);
		this.checkBoxTraditional.UseVisualStyleBackColor = true;
		// 
		// checkBoxSimplified
		// 
		this.checkBoxSimplified.AutoSize = true;
		this.checkBoxSimplified.Location = new Point(12, 167);
		this.checkBoxSimplified.Name = StringResolver.ResolveString(1755085043);
		this.checkBoxSimplified.Size = new Size(48, 16);
		this.checkBoxSimplified.TabIndex = 3;
		this.checkBoxSimplified.Text = StringResolver.ResolveString(1755084996);
		this.checkBoxSimplified.UseVisualStyleBackColor = true;
		// 
		// highlightedUnihanCharacter
		// 
		this.highlightedUnihanCharacter.SetCodePoint(0);
		this.highlightedUnihanCharacter.Location = new Point(12, 12);
		this.highlightedUnihanCharacter.Name = StringResolver.ResolveString(1755074885);
		this.highlightedUnihanCharacter.SetSource(null);
		this.highlightedUnihanCharacter.Size = new Size(70, 70);
		this.highlightedUnihanCharacter.TabIndex = 0;
		// 
		// labelStroke
		// 
		this.labelStroke.AutoSize = true;
		this.labelStroke.Location = new Point(88, 38);
		this.labelStroke.Name = StringResolver.ResolveString(1755081936);
		this.labelStroke.Size = new Size(17, 12);
		this.labelStroke.TabIndex = 1;
		this.labelStroke.Text = StringResolver.ResolveString(1755074856);
		// 
		// numericUpDownStroke2
		// 
		this.numericUpDownStroke2.Location = new Point(99, 48);
		this.numericUpDownStroke2.Name = StringResolver.ResolveString(1755074849);
		this.numericUpDownStroke2.Size = new Size(48, 21);
		this.numericUpDownStroke2.TabIndex = 6;
		this.numericUpDownStroke2.TextAlign = HorizontalAlignment.Right;
		// 
		// numericUpDownStroke1
		// 
		this.numericUpDownStroke1.Location = new Point(22, 48);
		this.numericUpDownStroke1.Name = StringResolver.ResolveString(1755074869);
		this.numericUpDownStroke1.Size = new Size(48, 21);
		this.numericUpDownStroke1.TabIndex = 4;
		this.numericUpDownStroke1.TextAlign = HorizontalAlignment.Right;
		// 
		// labelTo
		// 
		this.labelTo.AutoSize = true;
		this.labelTo.Location = new Point(-1, 50);
		this.labelTo.Name = StringResolver.ResolveString(1755081794);
		this.labelTo.Size = new Size(17, 12);
		this.labelTo.TabIndex = 3;
		this.labelTo.Text = StringResolver.ResolveString(1755074847);
		// 
		// labelRadicalResidualStroke
		// 
		this.labelRadicalResidualStroke.AutoSize = true;
		this.labelRadicalResidualStroke.Location = new Point(-2, 5);
		this.labelRadicalResidualStroke.Name = StringResolver.ResolveString(1755081838);
		this.labelRadicalResidualStroke.Size = new Size(41, 12);
		this.labelRadicalResidualStroke.TabIndex = 0;
		this.labelRadicalResidualStroke.Text = StringResolver.ResolveString(1755074836);
		// 
		// radioButtonStroke2
		// 
		this.radioButtonStroke2.AutoSize = true;
		this.radioButtonStroke2.Checked = true;
		this.radioButtonStroke2.Location = new Point(45, 5);
		this.radioButtonStroke2.Name = StringResolver.ResolveString(1755075041);
		this.radioButtonStroke2.Size = new Size(71, 16);
		this.radioButtonStroke2.TabIndex = 1;
		this.radioButtonStroke2.TabStop = true;
		this.radioButtonStroke2.Text = StringResolver.ResolveString(1755075019);
		this.radioButtonStroke2.UseVisualStyleBackColor = true;
		// 
		// radioButtonStroke1
		// 
		this.radioButtonStroke1.AutoSize = true;
		this.radioButtonStroke1.Location = new Point(45, 26);
		this.radioButtonStroke1.Name = StringResolver.ResolveString(1755075034);
		this.radioButtonStroke1.Size = new Size(59, 16);
		this.radioButtonStroke1.TabIndex = 2;
		this.radioButtonStroke1.TabStop = true;
		this.radioButtonStroke1.Text = StringResolver.ResolveString(1755074989);
		this.radioButtonStroke1.UseVisualStyleBackColor = true;
		// 
		// labelRadical
		// 
		this.labelRadical.AutoSize = true;
		this.labelRadical.Location = new Point(76, 51);
		this.labelRadical.Name = StringResolver.ResolveString(1755081766);
		this.labelRadical.Size = new Size(17, 12);
		this.labelRadical.TabIndex = 5;
		this.labelRadical.Text = StringResolver.ResolveString(1755075006);
		// 
		// panelStroke
		// 
		this.panelStroke.Controls.Add(this.buttonRadicalStrokeDown);
		this.panelStroke.Controls.Add(this.buttonRadicalStrokeUp);
		this.panelStroke.Controls.Add(this.labelRadical);
		this.panelStroke.Controls.Add(this.radioButtonStroke1);
		this.panelStroke.Controls.Add(this.radioButtonStroke2);
		this.panelStroke.Controls.Add(this.labelRadicalResidualStroke);
		this.panelStroke.Controls.Add(this.labelTo);
		this.panelStroke.Controls.Add(this.numericUpDownStroke1);
		this.panelStroke.Controls.Add(this.numericUpDownStroke2);
		this.panelStroke.Location = new Point(12, 88);
		this.panelStroke.Name = StringResolver.ResolveString(1755074999);
		this.panelStroke.Size = new Size(178, 73);
		this.panelStroke.TabIndex = 2;
		// 
		// buttonRadicalStrokeUp
		// 
		this.buttonRadicalStrokeUp.Image = ImageResources.Bitmap02();
		this.buttonRadicalStrokeUp.Location = new Point(122, 2);
		this.buttonRadicalStrokeUp.Name = StringResolver.ResolveString(1755074944);
		this.buttonRadicalStrokeUp.Size = new Size(23, 23);
		this.buttonRadicalStrokeUp.TabIndex = 7;
		this.buttonRadicalStrokeUp.UseVisualStyleBackColor = true;
		// 
		// buttonRadicalStrokeDown
		// 
		this.buttonRadicalStrokeDown.Image = ImageResources.Bitmap18();
		this.buttonRadicalStrokeDown.Location = new Point(151, 2);
		this.buttonRadicalStrokeDown.Name = StringResolver.ResolveString(1755075179);
		this.buttonRadicalStrokeDown.Size = new Size(23, 23);
		this.buttonRadicalStrokeDown.TabIndex = 7;
		this.buttonRadicalStrokeDown.UseVisualStyleBackColor = true;
		// 
		// buttonSearch
		// 
		this.buttonSearch.Image = ImageResources.Bitmap30();
		this.buttonSearch.Location = new Point(196, 6);
		this.buttonSearch.Name = StringResolver.ResolveString(1755079071);
		this.buttonSearch.Size = new Size(75, 23);
		this.buttonSearch.TabIndex = 9;
		this.buttonSearch.Text = StringResolver.ResolveString(1755085245);
		this.buttonSearch.TextImageRelation = TextImageRelation.ImageBeforeText;
		this.buttonSearch.UseVisualStyleBackColor = true;
		this.buttonSearch.Click += new EventHandler(this.buttonSearch_Click);
		// 
		// buttonCopy
		// 
		this.buttonCopy.Image = ImageResources.Bitmap07();
		this.buttonCopy.Location = new Point(277, 6);
		this.buttonCopy.Name = StringResolver.ResolveString(1755085192);
		this.buttonCopy.Size = new Size(75, 23);
		this.buttonCopy.TabIndex = 10;
		this.buttonCopy.Text = StringResolver.ResolveString(1755081053);
		this.buttonCopy.TextImageRelation = TextImageRelation.ImageBeforeText;
		this.buttonCopy.UseVisualStyleBackColor = true;
		// 
		// toolStripFilter
		// 
		this.toolStripFilter.DropDown = this.contextMenuStripFilters;
		this.toolStripFilter.Image = ImageResources.Bitmap15();
		this.toolStripFilter.ImageTransparentColor = Color.Magenta;
		this.toolStripFilter.Name = StringResolver.ResolveString(1755085062);
		this.toolStripFilter.Size = new Size(85, 22);
		this.toolStripFilter.Text = StringResolver.ResolveString(1755085293);
		this.toolStripFilter.DropDownOpening += new EventHandler(this.toolStripFilter_DropDownOpening);
		// 
		// toolStripAddFilterToTab
		// 
		this.toolStripAddFilterToTab.Image = ImageResources.Bitmap11();
		this.toolStripAddFilterToTab.ImageTransparentColor = Color.Magenta;
		this.toolStripAddFilterToTab.Name = StringResolver.ResolveString(1755085278);
		this.toolStripAddFilterToTab.Size = new Size(61, 22);
		this.toolStripAddFilterToTab.Text = StringResolver.ResolveString(1755085222);
		this.toolStripAddFilterToTab.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.toolStripAddFilterToTab_DropDownItemClicked);
		this.toolStripAddFilterToTab.DropDownOpening += new EventHandler(this.toolStripAddFilterToTab_DropDownOpening);
		// 
		// AnnotatedCharacterBrowser
		// 
		this.AcceptButton = this.buttonSearch;
		this.AutoScaleDimensions = new SizeF(6F, 12F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.BackgroundImageLayout = ImageLayout.Zoom;
		this.ClientSize = new Size(643, 394);
		this.Controls.Add(this.listViewAvailibleSets);
		this.Controls.Add(this.buttonCopy);
		this.Controls.Add(this.buttonSearch);
		this.Controls.Add(this.labelSearchResultsCount);
		this.Controls.Add(this.textBoxSearchResultsCount);
		this.Controls.Add(this.checkAllBlocks);
		this.Controls.Add(this.tabControl);
		this.Controls.Add(this.highlightedUnihanCharacter);
		this.Controls.Add(this.checkBoxSimplified);
		this.Controls.Add(this.labelAvailibleSets);
		this.Controls.Add(this.labelStroke);
		this.Controls.Add(this.checkBoxTraditional);
		this.Controls.Add(this.panelStroke);
		this.Name = StringResolver.ResolveString(1755075184);
		this.Text = StringResolver.ResolveString(1755075160);
		this.Load += new EventHandler(this.AnnotatedCharacterBrowser_Load);
		((ISupportInitialize)(this.searchbox)).EndInit();
		((ISupportInitialize)(this.results)).EndInit();
		this.tabControl.ResumeLayout(false);
		this.tabSearchOptions.ResumeLayout(false);
		this.tabSearchOptions.PerformLayout();
		this.tabSearchResults.ResumeLayout(false);
		this.tabSearchResults.PerformLayout();
		this.toolStrip.ResumeLayout(false);
		this.toolStrip.PerformLayout();
		((ISupportInitialize)(this.numericUpDownStroke2)).EndInit();
		((ISupportInitialize)(this.numericUpDownStroke1)).EndInit();
		this.panelStroke.ResumeLayout(false);
		this.panelStroke.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	/// <summary>
	/// A cleared selection leaves the previous radical in place. Otherwise the radical number
	/// becomes the table index and its first code point is shown in the preview.
	/// </summary>
	void searchbox_SelectedIndexChanged(object sender, EventArgs e) {
		if (searchbox.FocusedItem == null)  return;
		CharacterInfo radical = searchbox.GetItem(searchbox.FocusedItem.Index) as CharacterInfo;
		selectedRadical = radical.GetNumber();
		highlightedUnihanCharacter.SetCodePoint(char.ConvertToUtf32(radical.GetCharacters(), 0));
		this.highlightedUnihanCharacter.Invalidate();
	}

	/// <summary>
	/// stroke2 is stepped before stroke1 so that raising stroke1 never passes stroke2 and pushes it
	/// up; 3..5 becomes 4..6.
	/// </summary>
	void buttonRadicalStrokeUp_Click(object sender, EventArgs e) {
		isProgramChanging = true;
		UiHelper.StepValue(numericUpDownStroke2, 1);
		isProgramChanging = false;
		UiHelper.StepValue(numericUpDownStroke1, 1);
	}

	/// <summary>
	/// stroke1 is stepped down first so lowering stroke2 never falls below it and drags it down;
	/// 3..5 becomes 2..4.
	/// </summary>
	void buttonRadicalStrokeDown_Click(object sender, EventArgs e) {
		isProgramChanging = true;
		UiHelper.StepValue(numericUpDownStroke1, -1);
		isProgramChanging = false;
		UiHelper.StepValue(numericUpDownStroke2, -1);
	}

	/// <summary>
	/// Saves the chosen index to the workspace setting and uses it as the results grouping.
	/// </summary>
	void toolStripComboBox_SelectedIndexChanged(object sender, EventArgs e) {
		sortOrderSetting.SetStoredValue(toolStripComboBox.SelectedIndex);
		results.SetGrouping(toolStripComboBox.SelectedIndex);
	}

	void buttonCopy_Click(object sender, EventArgs e) {
		results.CopySelectedText();
	}

	sealed partial class SearchCriteria {
		/// <summary>
		/// Index into indexes, taken from the selected radical number; the stroke range below is
		/// inclusive with start no greater than end.
		/// </summary>
		internal int blockIndex;
		internal int strokeStart;
		internal int strokeEnd;
		/// <summary>
		/// 0 for both or neither variant box, 1 for simplified only, 2 for traditional only.
		/// </summary>
		internal byte variantMode;
		internal Dict.UnihanBlock[] blockFilters;
	}

	sealed partial class ResultItem : CodePoint {
		/// <summary>
		/// Set through the constructor's setters, with the stroke count under which Search found
		/// the character.
		/// </summary>
		int codePoint;
		int strokeCount;

		public ResultItem(int character, int strokes) {
			SetCodePoint(character);
			SetStrokeCount(strokes);
		}
	}

	sealed class ResultComparer : IComparer<ListItem> {
		/// <summary>
		/// Orders by stroke count, then by code point, so (5, 0x4E00) comes before (5, 0x4E01) and
		/// both before any 6-stroke item. Both tags are expected to be ResultItem.
		/// </summary>
		public int Compare(ListItem a, ListItem b) {
			ResultItem xai = a.GetTag() as ResultItem;
			ResultItem yai = b.GetTag() as ResultItem;
			int result = xai.GetStrokeCount().CompareTo(yai.GetStrokeCount());
			if(result != 0) {
				return result;
			}
			return xai.GetCodePoint().CompareTo(yai.GetCodePoint());
		}
	}

	sealed partial class SearchTerm {
		/// <summary>
		/// Parsed number used by the stroke-count path; searchText holds the lower-cased query,
		/// prefixed for text matching.
		/// </summary>
		public int strokeCountValue;
		public string searchText;
	}

	sealed class BlockStrokeCounts : GraphicsResources {
		int[] radicalResidualStrokeCounts;

		/// <summary>
		/// Element i holds the character count of tables[i], in the same order as indexes, so
		/// searchbox can show a count per radical.
		/// </summary>
		public BlockStrokeCounts(GlyphSource source, BlockTable[] tables) : base(source) {
			radicalResidualStrokeCounts = new int[tables.Length];
			for (int i = 0; i < tables.Length; i++) {
				radicalResidualStrokeCounts[i] = tables[i].GetCharacterCount();
			}
		}
	}

	sealed partial class FilterState {
		/// <summary>
		/// Pairs the query with the entry looked up for a CJK code point; only built when that
		/// entry is not null.
		/// </summary>
		public SearchTerm searchTerm;
		public BlockFilter filter;
	}
}
