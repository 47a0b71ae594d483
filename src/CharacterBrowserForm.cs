/*
 * Lists the characters that match a syllable built from several inputs: the selected body and tail
 * entries, the checked tones, the checked blocks and two variant checkboxes. OnFormLoad fills
 * these lists, loads syllableGroups and only then wires the change handlers. Each handler passes
 * through BuildCriteria into RunSearch, which walks syllableGroups and hands the matching
 * CodePointEntry objects to shCharListView. ApplySearchText and the check handlers share the
 * suppressSearch flag, so a bulk change to the checkboxes ends in one search. The grouping combo
 * swaps the list's formatter, sort key and comparer. Two filter menus narrow what the list shows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public partial class CharacterBrowserForm : HideOnCloseForm
{
    /// <summary>
    /// While true, OnItemChecked and OnSelectAllChanged return at once, so checking many items in a
    /// loop does not start one search per item. It also stops the debounce in OnCriteriaChanged.
    /// </summary>
    private bool suppressSearch;
    /// <summary>
    /// Maps a syllable key, which is passed to dicSource.GetSyllable, to the character codes filed
    /// under it. If loading fails it stays empty, and RunSearch then returns an empty list.
    /// </summary>
    private Dictionary<int, int[]> syllableGroups = new Dictionary<int, int[]>();
    private CharacterSource dicSource;
    /// <summary>
    /// Options checked in the display-filter menu. shCharListView shows an item if any one of them
    /// matches, and this is separate from the provider's active filters.
    /// </summary>
    private List<FilterOption<bool>> displayFilters = new List<FilterOption<bool>>();
    private IContainer components;
    private Label lblRadicalTable1;
    private Label lblRadicalTable2;
    private Label lblOriginalTable;
    private Button btnTableDefault;
    private ListBox lbxOriginalTable;
    private ListBox lbxRadicalTable;
    private CharacterListView shCharListView;
    private Label lblStrokeRange;
    private TextBox tbxStroke;
    private Label lbxResultCount;
    private Label lblIdsSearch;
    private TextBox tbxResultCount;
    private ListView lviMergedBlocks;
    private ColumnHeader columnHeader1;
    private CheckBox cbxMergedBlocksAll;
    private ListView lviEmbeddedBlocks;
    private ColumnHeader ibkHeader;
    private CheckBox cbxEmbeddedBlocksAll;
    private Button btnSearch;
    private CheckBox cbxMerged;
    private CheckBox cbxEmbedded;
    private TabControl tabControl1;
    private TabPage tabPage1;
    private ToolStrip toolStrip1;
    private ToolStripLabel toolStripLabel3;
    private ToolStripComboBox cmbFilterType;
    private ToolStripDropDownButton tsddbtnFilters;
    private ContextMenuStrip cmsCharListFilters;
    private ToolStripDropDownButton toolStripDropDownButton1;

    public CharacterBrowserForm(CharacterSource source)
    {
        this.InitializeComponent();
        this.dicSource = source;
    }

    /// <summary>
    /// Finds the body and tail entries that spell the typed syllable, selects them and runs one
    /// search. A trailing tone mark narrows the tone list to that single tone.
    /// </summary>
    internal void ApplySearchText(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        text = text.Trim();
        if (text.Length == 0)
        {
            return;
        }
        // The last character is treated as a tone only if dicSource says so. Otherwise '-' marks
        // that no tone was given, and the whole text is parsed.
        char tone = text[text.Length - 1];
        if (this.dicSource.IsToneMark(tone))
        {
            text = text.Substring(0, text.Length - 1);
        }
        else
        {
            tone = '-';
        }
        SyllableBase syllable = this.dicSource.ParseSyllable(text);
        // Stops with nothing changed when the parse fails (raw value -1) or when either the body
        // or the tail comes out empty.
        if (syllable.GetRawValue() == -1 || syllable.GetBody().Length == 0 || syllable.GetTail().Length == 0)
        {
            return;
        }
        this.suppressSearch = true;
        this.lbxRadicalTable.ClearSelected();
        this.lbxOriginalTable.ClearSelected();
        this.lbxRadicalTable.SelectedItem = syllable.GetBody();
        this.lbxOriginalTable.SelectedItem = syllable.GetTail();
        if (tone == '-')
        {
            foreach (ListViewItem item in this.lviEmbeddedBlocks.Items)
            {
                item.Checked = true;
            }
            this.cbxEmbeddedBlocksAll.CheckState = CheckState.Checked;
        }
        else
        {
            // The mark is turned into a position in the tone list. For example, a trailing '3'
            // gives 3 - 1 = 2, so only the third tone item stays checked.
            int toneIndex = tone - '1';
            foreach (ListViewItem item in this.lviEmbeddedBlocks.Items)
            {
                item.Checked = item.Index == toneIndex;
            }
            // Indeterminate because only one tone is checked. The flag set above makes the
            // CheckedChanged this raises return without touching the items.
            this.cbxEmbeddedBlocksAll.CheckState = CheckState.Indeterminate;
        }
        // The flag is cleared only after this search, so the item checks above do not each start a
        // search of their own.
        this.RunSearch();
        this.suppressSearch = false;
    }

    /// <summary>
    /// Fills every list before any selection handler is attached, so the initial selections and
    /// checks do not trigger searches.
    /// </summary>
    private void OnFormLoad(object sender, EventArgs e)
    {
        this.suppressSearch = true;
        foreach (string blockName in BlockCatalog.GetBlockNames())
        {
            ListViewItem blockItem = new ListViewItem(blockName);
            blockItem.Checked = true;
            this.lviMergedBlocks.Items.Add(blockItem);
        }
        this.Text = this.dicSource.GetTitle();
        this.Icon = UiHelper.CreateIcon(this.dicSource.GetIconSource());
        try
        {
            // If loading fails, the error is shown and the form still opens. The field stays
            // empty, so searches find nothing.
            this.syllableGroups = ResourceData.LoadSortedGroups(this.dicSource.GetDataName());
        }
        catch (Exception ex)
        {
            UiHelper.SetMessageOwner(this);
            UiHelper.ShowError(ex.Message);
        }
        // Each list box begins with one extra leading entry ahead of the real bodies and tails.
        // GetSelectedIndices and UpdateSyllableText treat index 0 specially because of it.
        this.lbxRadicalTable.Items.Add(StringResolver.ResolveString(1755086842));
        this.lbxRadicalTable.Items.AddRange(this.dicSource.GetBodies());
        this.lbxOriginalTable.Items.Add(StringResolver.ResolveString(1755086842));
        this.lbxOriginalTable.Items.AddRange(this.dicSource.GetTails());
        foreach (string tone in this.dicSource.GetTones())
        {
            ListViewItem toneItem = new ListViewItem(tone);
            toneItem.Checked = true;
            this.lviEmbeddedBlocks.Items.Add(toneItem);
        }
        this.cbxEmbeddedBlocksAll.Checked = true;
        // Selecting the leading entry in both boxes starts the browser with no body or tail
        // restriction.
        this.lbxRadicalTable.SelectedIndex = this.lbxOriginalTable.SelectedIndex = 0;
        this.UpdateToneLabels();
        this.cbxMergedBlocksAll.Checked = true;
        this.cbxMerged.Checked = this.cbxEmbedded.Checked = true;
        // Attached before OnCriteriaChanged on the same list. Handlers run in the order they were
        // added, so the tone labels are already up to date when the search reads them.
        this.lbxOriginalTable.SelectedIndexChanged += new EventHandler(this.OnTailSelectionChanged);
        this.lbxRadicalTable.SelectedIndexChanged += new EventHandler(this.OnCriteriaChanged);
        this.lbxOriginalTable.SelectedIndexChanged += new EventHandler(this.OnCriteriaChanged);
        this.cbxMerged.CheckedChanged += new EventHandler(this.OnCriteriaChanged);
        this.cbxEmbedded.CheckedChanged += new EventHandler(this.OnCriteriaChanged);
        this.tbxStroke.TextChanged += new EventHandler(this.OnCriteriaChanged);
        this.shCharListView.ItemActivate += new EventHandler(this.OnItemActivate);
        this.shCharListView.SetComparer(new ByBodyComparer());
        // The comparer is set before the source, so the first fill is ordered by body, then tail,
        // then head.
        this.shCharListView.SetSource(this.GetDataSource());
        // Raises OnGroupingChanged, which is wired in InitializeComponent, so the list starts
        // grouped by block.
        this.cmbFilterType.SelectedIndex = 0;
        // btnSearch copies the selected characters' text; searching is on btnTableDefault.
        this.btnSearch.Click += new EventHandler(this.OnCopyClick);
        this.cmsCharListFilters.ShowImageMargin = false;
        this.cmsCharListFilters.ShowCheckMargin = true;
        this.suppressSearch = false;
    }

    /// <summary>
    /// Shared change handler for both list boxes, the two variant checkboxes and the typed text.
    /// </summary>
    private void OnCriteriaChanged(object sender, EventArgs e)
    {
        RadioButton radioButton = sender as RadioButton;
        // A radio button that is losing its check is ignored, so switching between radio buttons
        // searches only once.
        if (radioButton != null && !radioButton.Checked)
        {
            return;
        }
        // When the user is typing, the search is put off. A 600 ms timer carries the text in its
        // Tag and the handler returns without searching. Empty text, a suppressed state or unready
        // data fall through to the direct search below.
        if (this.tbxStroke.Focused)
        {
            if (!this.suppressSearch && this.tbxStroke.Text.Trim().Length > 0 && this.GetDataSource().GetStatus().IsReady())
            {
                FilterDebounce debounce = new FilterDebounce();
                debounce.owner = this;
                debounce.debounceTimer = new Timer();
                debounce.debounceTimer.Interval = 600;
                debounce.debounceTimer.Tag = this.tbxStroke.Text;
                debounce.debounceTimer.Tick += new EventHandler(debounce.OnTick);
                debounce.debounceTimer.Start();
                return;
            }
        }
        else
        {
            // Any other change rewrites tbxStroke from the selections. That raises TextChanged and
            // re-enters this handler once; the second pass writes the same text, so no further
            // event follows.
            this.UpdateSyllableText();
        }
        if (!this.GetDataSource().GetStatus().IsReady())
        {
            return;
        }
        // Invalid criteria clear the results here. OnSearchClick reports the same case with a
        // message instead.
        if (!this.RunSearch())
        {
            this.shCharListView.ClearItems();
            this.tbxResultCount.Text = string.Empty;
        }
    }

    /// <summary>
    /// Collects the UI state into a SearchCriteria. Each checked block name becomes a block through
    /// BlockCatalog.
    /// </summary>
    private SearchCriteria BuildCriteria()
    {
        ListView.CheckedListViewItemCollection checkedBlocks = this.lviMergedBlocks.CheckedItems;
        Dict.UnihanBlock[] blocks = new Dict.UnihanBlock[checkedBlocks.Count];
        for (int index = 0; index < blocks.Length; index++)
        {
            blocks[index] = BlockCatalog.GetBlock(checkedBlocks[index].Text);
        }
        // The variant mode byte is 0 when both boxes are checked, 1 for only cbxMerged, 2 for only
        // cbxEmbedded, and 0 again when neither is checked.
        SearchCriteria criteria = new SearchCriteria(this.GetSelectedIndices(this.lbxRadicalTable.SelectedIndices), this.GetSelectedIndices(this.lbxOriginalTable.SelectedIndices), this.GetCheckedTones(), (byte)(this.cbxMerged.Checked && this.cbxEmbedded.Checked ? 0 : this.cbxMerged.Checked ? 1 : this.cbxEmbedded.Checked ? 2 : 0), blocks);
        return criteria;
    }

    /// <summary>
    /// Turns list-box positions into indices into GetBodies() or GetTails() by removing the leading
    /// entry's offset.
    /// </summary>
    private int[] GetSelectedIndices(ListBox.SelectedIndexCollection selectedIndices)
    {
        int[] indices = new int[selectedIndices.Count];
        selectedIndices.CopyTo(indices, 0);
        // The collection lists indices in ascending order, so 0 can only come first. The result is
        // null when nothing is selected or when the leading entry is among the selected ones.
        if (indices.Length == 0 || indices[0] == 0)
        {
            indices = null;
        }
        else
        {
            // The count goes down by one for the leading entry. For example, selected positions
            // {2, 5} become {1, 4}.
            for (int index = indices.Length - 1; index >= 0; index--)
            {
                indices[index]--;
            }
        }
        return indices;
    }

    /// <summary>
    /// Shows the selected body and tail as one syllable in tbxStroke and clears the count.
    /// </summary>
    private void UpdateSyllableText()
    {
        string text;
        // The text is left empty when either box has no selection (-1), has the leading entry (0)
        // or has its last item as the lowest selected index.
        if (this.lbxRadicalTable.SelectedIndex < 1 || this.lbxRadicalTable.SelectedIndex == this.lbxRadicalTable.Items.Count - 1 || this.lbxOriginalTable.SelectedIndex < 1 || this.lbxOriginalTable.SelectedIndex == this.lbxOriginalTable.Items.Count - 1)
        {
            text = string.Empty;
        }
        else
        {
            text = this.lbxRadicalTable.Text + this.lbxOriginalTable.Text;
        }
        this.tbxStroke.Text = text;
        this.tbxResultCount.Text = string.Empty;
    }

    /// <summary>
    /// Returns false only for invalid criteria. An empty syllableGroups still returns true, with an
    /// empty list and a count of 0.
    /// </summary>
    private bool RunSearch()
    {
        SearchCriteria criteria = this.BuildCriteria();
        if (!criteria.IsValid())
        {
            this.tbxResultCount.Text = string.Empty;
            return false;
        }
        List<CodePointEntry> entries = new List<CodePointEntry>();
        foreach (int key in this.syllableGroups.Keys)
        {
            // Each key's syllable is tested once. Only the codes of matching keys are looked at
            // further.
            if (criteria.Matches(this.dicSource.GetSyllable(key)))
            {
                foreach (int code in this.syllableGroups[key])
                {
                    // A code is kept when it has no relation of the chosen variant mode and its
                    // block is among the checked ones. Array.IndexOf makes each test a linear scan
                    // of the checked blocks.
                    if (!ResourceData.HasRelation(code, (CharacterVariant)criteria.GetVariantMode()) && Array.IndexOf<Dict.UnihanBlock>(criteria.GetBlocks(), BlockCatalog.GetBlock(code)) != -1)
                    {
                        entries.Add(new CodePointEntry(code, this.dicSource.GetSyllable(key)));
                    }
                }
            }
        }
        this.shCharListView.SetObjects(entries);
        // The count comes from the visible items, so it reflects any display filter that is set,
        // not the raw number of entries.
        this.tbxResultCount.Text = this.shCharListView.GetVisibleItems().Count.ToString();
        return true;
    }

    private void OnTailSelectionChanged(object sender, EventArgs e)
    {
        this.UpdateToneLabels();
    }

    /// <summary>
    /// Sets how shCharListView labels and orders its items for the chosen grouping. Any index
    /// outside 0–4 returns without refreshing.
    /// </summary>
    private void OnGroupingChanged(object sender, EventArgs e)
    {
        ListColumn column = this.shCharListView.GetColumn();
        switch (this.cmbFilterType.SelectedIndex)
        {
            default:
                return;
            // Block grouping does not change the comparer, so the comparer last set stays in
            // place; at load that is ByBodyComparer.
            case 0:
                column.SetFormatter(new FormatDelegate(FormatBlock));
                Binding<CodePoint> blockBinding = new Binding<CodePoint>(column);
                blockBinding.SetKeySelector(new Binding<CodePoint>.SortKeySelector(GetBlockKey));
                break;
            case 1:
                column.SetFormatter(new FormatDelegate(this.FormatBody));
                Binding<CodePointEntry> bodyBinding = new Binding<CodePointEntry>(column);
                bodyBinding.SetKeySelector(new Binding<CodePointEntry>.SortKeySelector(GetBodyKey));
                this.shCharListView.SetComparer(new ByKeyComparer());
                break;
            case 2:
                column.SetFormatter(new FormatDelegate(this.FormatTail));
                Binding<CodePointEntry> tailBinding = new Binding<CodePointEntry>(column);
                tailBinding.SetKeySelector(new Binding<CodePointEntry>.SortKeySelector(GetTailKey));
                // Grouping by tail still uses ByHeadComparer, which orders by head index first,
                // then tail, then body.
                this.shCharListView.SetComparer(new ByHeadComparer());
                break;
            case 3:
                column.SetFormatter(new FormatDelegate(FormatText));
                Binding<CodePointEntry> headBinding = new Binding<CodePointEntry>(column);
                headBinding.SetKeySelector(new Binding<CodePointEntry>.SortKeySelector(GetHeadKey));
                this.shCharListView.SetComparer(new ByKeyComparer());
                break;
            case 4:
                column.SetFormatter(new FormatDelegate(FormatFlag));
                Binding<CodePointEntry> flagBinding = new Binding<CodePointEntry>(column);
                flagBinding.SetKeySelector(new Binding<CodePointEntry>.SortKeySelector(GetFlagKey));
                this.shCharListView.SetComparer(new CharacterListView.FlagComparer());
                break;
        }
        this.shCharListView.RefreshView();
    }

    /// <summary>
    /// Relabels the tone items for the selected tail. When dicSource has no tone text, or the tail
    /// text is empty, the generic tone name is shown in gray.
    /// </summary>
    private void UpdateToneLabels()
    {
        string tail = this.lbxOriginalTable.Text;
        ListView.ListViewItemCollection items = this.lviEmbeddedBlocks.Items;
        string[] tones = this.dicSource.GetTones();
        for (int index = 0; index < items.Count; index++)
        {
            string toneText = tail.Length == 0 ? null : this.dicSource.GetToneText(tail, index);
            // tones has one entry per item, because OnFormLoad built the items from GetTones(), so
            // index stays in range.
            string text = toneText ?? tones[index];
            ListViewItem item = items[index];
            // Text and colour are assigned only when they differ from the current values.
            if (text != item.Text)
            {
                item.Text = text;
            }
            Color color = toneText != null ? SystemColors.WindowText : SystemColors.GrayText;
            if (item.ForeColor != color)
            {
                item.ForeColor = color;
            }
        }
    }

    /// <summary>
    /// Runs for btnTableDefault clicks, for the form's AcceptButton (Enter) and for double-clicks
    /// in either list box through PerformClick.
    /// </summary>
    private void OnSearchClick(object sender, EventArgs e)
    {
        if (!this.RunSearch())
        {
            MessageBox.Show(StringResolver.ResolveString(1755086833));
        }
    }

    /// <summary>
    /// Returns each checked tone's position in the whole list, not in the checked collection. For
    /// example, checks on items 0 and 3 give {0, 3}. Items with empty text are skipped.
    /// </summary>
    private int[] GetCheckedTones()
    {
        ListView.CheckedListViewItemCollection checkedItems = this.lviEmbeddedBlocks.CheckedItems;
        List<int> tones = new List<int>(checkedItems.Count);
        for (int index = 0; index < checkedItems.Count; index++)
        {
            if (checkedItems[index].Text != string.Empty)
            {
                tones.Add(checkedItems[index].Index);
            }
        }
        return tones.ToArray();
    }

    /// <summary>
    /// Passes the focused item's code to the owning MainForm. It relies on the owner being a
    /// MainForm and on an item having focus.
    /// </summary>
    private void OnItemActivate(object sender, EventArgs e)
    {
        (this.GetOwnerWindow() as MainForm).ShowCharacter(((CodePoint)this.shCharListView.GetItem(this.shCharListView.FocusedItem.Index)).GetCode(), false);
    }

    private void OnListBoxDoubleClick(object sender, MouseEventArgs e)
    {
        this.btnTableDefault.PerformClick();
    }

    /// <summary>
    /// Copies the select-all box's state to every item in its list and then runs one search. The
    /// per-item OnItemChecked calls return early because the flag is set.
    /// </summary>
    private void OnSelectAllChanged(object sender, EventArgs e)
    {
        if (this.suppressSearch)
        {
            return;
        }
        this.suppressSearch = true;
        CheckBox checkBox = sender as CheckBox;
        ListView listView = checkBox == this.cbxMergedBlocksAll ? this.lviMergedBlocks : this.lviEmbeddedBlocks;
        foreach (ListViewItem item in listView.Items)
        {
            item.Checked = checkBox.Checked;
        }
        // The flag is cleared on both paths so that later checks can search again.
        if (!this.GetDataSource().GetStatus().IsReady())
        {
            this.suppressSearch = false;
            return;
        }
        this.RunSearch();
        this.suppressSearch = false;
    }

    /// <summary>
    /// Brings the matching select-all box in line with the item checks: all checked, none checked
    /// or indeterminate. Then it runs one search.
    /// </summary>
    private void OnItemChecked(object sender, ItemCheckedEventArgs e)
    {
        if (this.suppressSearch)
        {
            return;
        }
        this.suppressSearch = true;
        ListView listView = sender as ListView;
        CheckBox checkBox = listView == this.lviMergedBlocks ? this.cbxMergedBlocksAll : this.cbxEmbeddedBlocksAll;
        int checkedCount = listView.CheckedItems.Count;
        if (checkedCount == listView.Items.Count)
        {
            // Setting CheckState can raise CheckedChanged. OnSelectAllChanged sees the flag and
            // returns instead of re-checking every item.
            checkBox.CheckState = CheckState.Checked;
        }
        else if (checkedCount == 0)
        {
            checkBox.CheckState = CheckState.Unchecked;
        }
        else
        {
            checkBox.CheckState = CheckState.Indeterminate;
        }
        if (!this.GetDataSource().GetStatus().IsReady())
        {
            this.suppressSearch = false;
            return;
        }
        this.RunSearch();
        this.suppressSearch = false;
    }

    /// <summary>
    /// Rebuilds the menu each time it opens, with one item for each filter option of every context
    /// that has filters. An item is checked when the list provider's active filters contain it.
    /// </summary>
    private void OnFiltersOpening(object sender, EventArgs e)
    {
        ToolStripItemCollection items = this.tsddbtnFilters.DropDown.Items;
        UiHelper.ClearItems(items);
        foreach (AppContext context in this.GetDataSource().GetContexts())
        {
            if (context.HasFilters())
            {
                foreach (FilterOption<bool> option in context.GetFilterOptions())
                {
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(option.GetName());
                    menuItem.Checked = this.shCharListView.GetProvider().GetActiveFilters().Contains(option);
                    menuItem.Tag = option;
                    items.Add(menuItem);
                }
            }
        }
    }

    private void OnFilterClicked(object sender, ToolStripItemClickedEventArgs e)
    {
        ToolStripMenuItem menuItem = e.ClickedItem as ToolStripMenuItem;
        FilterOption<bool> option = menuItem.Tag as FilterOption<bool>;
        // Checked holds the state from before this click, so a checked item is removed and an
        // unchecked one is added. The menu shows the new state the next time it is rebuilt.
        if (menuItem.Checked)
        {
            this.shCharListView.GetProvider().GetActiveFilters().Remove(option);
        }
        else
        {
            this.shCharListView.GetProvider().GetActiveFilters().Add(option);
        }
        this.shCharListView.Refresh();
    }

    private void OnDisplayFiltersOpening(object sender, EventArgs e)
    {
        ToolStripItemCollection items = this.toolStripDropDownButton1.DropDown.Items;
        UiHelper.ClearItems(items);
        foreach (AppContext context in this.GetDataSource().GetContexts())
        {
            if (context.HasFilters())
            {
                foreach (FilterOption<bool> option in context.GetFilterOptions())
                {
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(option.GetName());
                    menuItem.Checked = this.displayFilters.Contains(option);
                    menuItem.Tag = option;
                    items.Add(menuItem);
                }
            }
        }
    }

    /// <summary>
    /// Switches a display filter on or off. The predicate filter is installed when the first option
    /// is added and removed when the last one goes. In between, the current filter is set again so
    /// the list applies the changed option set.
    /// </summary>
    private void OnDisplayFilterClicked(object sender, ToolStripItemClickedEventArgs e)
    {
        ToolStripMenuItem menuItem = e.ClickedItem as ToolStripMenuItem;
        FilterOption<bool> option = menuItem.Tag as FilterOption<bool>;
        if (menuItem.Checked)
        {
            this.displayFilters.Remove(option);
            if (this.displayFilters.Count == 0)
            {
                this.shCharListView.SetFilter(null);
            }
            else
            {
                this.shCharListView.SetFilter(this.shCharListView.GetFilter());
            }
        }
        else
        {
            this.displayFilters.Add(option);
            if (this.displayFilters.Count == 1)
            {
                this.shCharListView.SetFilter(new PredicateFilter(new Predicate<object>(this.MatchesDisplayFilters)));
            }
            else
            {
                this.shCharListView.SetFilter(this.shCharListView.GetFilter());
            }
        }
        // The visible count is updated here because the filter changes what RunSearch last
        // counted.
        this.tbxResultCount.Text = this.shCharListView.GetVisibleItems().Count.ToString();
        this.shCharListView.Refresh();
    }

    protected override void RefreshContents()
    {
        this.shCharListView.RefreshTileSize();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and places the controls. It wires the list boxes' double-click to btnTableDefault,
    /// the grouping combo and both filter menus. btnTableDefault's Click goes to OnSearchClick, and
    /// the button is also the AcceptButton.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        this.lblRadicalTable1 = new Label();
        this.lblRadicalTable2 = new Label();
        this.lblOriginalTable = new Label();
        this.lbxOriginalTable = new ListBox();
        this.lbxRadicalTable = new ListBox();
        this.shCharListView = new CharacterListView();
        this.lblStrokeRange = new Label();
        this.tbxStroke = new TextBox();
        this.lbxResultCount = new Label();
        this.lblIdsSearch = new Label();
        this.tbxResultCount = new TextBox();
        this.lviMergedBlocks = new ListView();
        this.columnHeader1 = new ColumnHeader();
        this.cbxMergedBlocksAll = new CheckBox();
        this.lviEmbeddedBlocks = new ListView();
        this.ibkHeader = new ColumnHeader();
        this.cbxEmbeddedBlocksAll = new CheckBox();
        this.cbxMerged = new CheckBox();
        this.cbxEmbedded = new CheckBox();
        this.tabControl1 = new TabControl();
        this.tabPage1 = new TabPage();
        this.toolStrip1 = new ToolStrip();
        this.toolStripLabel3 = new ToolStripLabel();
        this.cmbFilterType = new ToolStripComboBox();
        this.tsddbtnFilters = new ToolStripDropDownButton();
        this.cmsCharListFilters = new ContextMenuStrip(this.components);
        this.toolStripDropDownButton1 = new ToolStripDropDownButton();
        this.btnTableDefault = new Button();
        this.btnSearch = new Button();
        ((ISupportInitialize)this.shCharListView).BeginInit();
        this.tabControl1.SuspendLayout();
        this.tabPage1.SuspendLayout();
        this.toolStrip1.SuspendLayout();
        this.SuspendLayout();
        this.lblRadicalTable1.AutoSize = true;
        this.lblRadicalTable1.Location = new Point(10, 33);
        this.lblRadicalTable1.Name = StringResolver.ResolveString(1755081936);
        this.lblRadicalTable1.Size = new Size(41, 12);
        this.lblRadicalTable1.TabIndex = 2;
        this.lblRadicalTable1.Text = StringResolver.ResolveString(1755086766);
        this.lblRadicalTable2.AutoSize = true;
        this.lblRadicalTable2.Location = new Point(102, 33);
        this.lblRadicalTable2.Name = StringResolver.ResolveString(1755081838);
        this.lblRadicalTable2.Size = new Size(41, 12);
        this.lblRadicalTable2.TabIndex = 4;
        this.lblRadicalTable2.Text = StringResolver.ResolveString(1755086779);
        this.lblOriginalTable.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.lblOriginalTable.AutoSize = true;
        this.lblOriginalTable.Location = new Point(10, 161);
        this.lblOriginalTable.Name = StringResolver.ResolveString(1755081794);
        this.lblOriginalTable.Size = new Size(41, 12);
        this.lblOriginalTable.TabIndex = 6;
        this.lblOriginalTable.Text = StringResolver.ResolveString(1755086772);
        this.lbxOriginalTable.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        this.lbxOriginalTable.FormattingEnabled = true;
        this.lbxOriginalTable.IntegralHeight = false;
        this.lbxOriginalTable.ItemHeight = 12;
        this.lbxOriginalTable.Location = new Point(104, 56);
        this.lbxOriginalTable.Name = StringResolver.ResolveString(1755086721);
        this.lbxOriginalTable.SelectionMode = SelectionMode.MultiExtended;
        this.lbxOriginalTable.Size = new Size(86, 98);
        this.lbxOriginalTable.TabIndex = 5;
        this.lbxOriginalTable.MouseDoubleClick += new MouseEventHandler(this.OnListBoxDoubleClick);
        this.lbxRadicalTable.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        this.lbxRadicalTable.FormattingEnabled = true;
        this.lbxRadicalTable.IntegralHeight = false;
        this.lbxRadicalTable.ItemHeight = 12;
        this.lbxRadicalTable.Location = new Point(12, 56);
        this.lbxRadicalTable.Name = StringResolver.ResolveString(1755086737);
        this.lbxRadicalTable.SelectionMode = SelectionMode.MultiExtended;
        this.lbxRadicalTable.Size = new Size(86, 98);
        this.lbxRadicalTable.TabIndex = 3;
        this.lbxRadicalTable.MouseDoubleClick += new MouseEventHandler(this.OnListBoxDoubleClick);
        this.shCharListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.shCharListView.SetShowNames(false);
        this.shCharListView.HeaderStyle = ColumnHeaderStyle.None;
        this.shCharListView.Location = new Point(0, 31);
        this.shCharListView.Name = StringResolver.ResolveString(1755079052);
        this.shCharListView.OwnerDraw = true;
        this.shCharListView.Size = new Size(427, 292);
        this.shCharListView.TabIndex = 16;
        this.shCharListView.TileSize = new Size(64, 64);
        this.shCharListView.UseCompatibleStateImageBehavior = false;
        this.shCharListView.SetUseFiltering(true);
        this.shCharListView.SetView(View.Tile);
        this.lblStrokeRange.AutoSize = true;
        this.lblStrokeRange.Location = new Point(10, 9);
        this.lblStrokeRange.Name = StringResolver.ResolveString(1755081766);
        this.lblStrokeRange.Size = new Size(41, 12);
        this.lblStrokeRange.TabIndex = 0;
        this.lblStrokeRange.Text = StringResolver.ResolveString(1755084903);
        this.tbxStroke.Location = new Point(55, 6);
        this.tbxStroke.Name = StringResolver.ResolveString(1755084912);
        this.tbxStroke.Size = new Size(59, 21);
        this.tbxStroke.TabIndex = 1;
        this.lbxResultCount.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.lbxResultCount.AutoSize = true;
        this.lbxResultCount.Location = new Point(10, 271);
        this.lbxResultCount.Name = StringResolver.ResolveString(1755081752);
        this.lbxResultCount.Size = new Size(41, 12);
        this.lbxResultCount.TabIndex = 11;
        this.lbxResultCount.Text = StringResolver.ResolveString(1755084871);
        this.lblIdsSearch.AutoSize = true;
        this.lblIdsSearch.Location = new Point(525, 9);
        this.lblIdsSearch.Name = StringResolver.ResolveString(1755081968);
        this.lblIdsSearch.Size = new Size(41, 12);
        this.lblIdsSearch.TabIndex = 17;
        this.lblIdsSearch.Text = StringResolver.ResolveString(1755082051);
        this.tbxResultCount.Location = new Point(572, 6);
        this.tbxResultCount.Name = StringResolver.ResolveString(1755084880);
        this.tbxResultCount.ReadOnly = true;
        this.tbxResultCount.Size = new Size(59, 21);
        this.tbxResultCount.TabIndex = 18;
        this.lviMergedBlocks.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.lviMergedBlocks.CheckBoxes = true;
        this.lviMergedBlocks.Columns.AddRange(new ColumnHeader[] { this.columnHeader1 });
        this.lviMergedBlocks.Location = new Point(12, 286);
        this.lviMergedBlocks.Name = StringResolver.ResolveString(1755080394);
        this.lviMergedBlocks.ShowGroups = false;
        this.lviMergedBlocks.Size = new Size(178, 96);
        this.lviMergedBlocks.TabIndex = 12;
        this.lviMergedBlocks.UseCompatibleStateImageBehavior = false;
        this.lviMergedBlocks.View = View.List;
        this.lviMergedBlocks.ItemChecked += new ItemCheckedEventHandler(this.OnItemChecked);
        this.columnHeader1.Width = 100;
        this.cbxMergedBlocksAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.cbxMergedBlocksAll.AutoSize = true;
        this.cbxMergedBlocksAll.Location = new Point(142, 270);
        this.cbxMergedBlocksAll.Name = StringResolver.ResolveString(1755084836);
        this.cbxMergedBlocksAll.Size = new Size(48, 16);
        this.cbxMergedBlocksAll.TabIndex = 13;
        this.cbxMergedBlocksAll.Text = StringResolver.ResolveString(1755084813);
        this.cbxMergedBlocksAll.UseVisualStyleBackColor = true;
        this.cbxMergedBlocksAll.CheckedChanged += new EventHandler(this.OnSelectAllChanged);
        this.lviEmbeddedBlocks.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.lviEmbeddedBlocks.CheckBoxes = true;
        this.lviEmbeddedBlocks.Columns.AddRange(new ColumnHeader[] { this.ibkHeader });
        this.lviEmbeddedBlocks.Location = new Point(12, 176);
        this.lviEmbeddedBlocks.Name = StringResolver.ResolveString(1755084824);
        this.lviEmbeddedBlocks.ShowGroups = false;
        this.lviEmbeddedBlocks.Size = new Size(178, 73);
        this.lviEmbeddedBlocks.TabIndex = 7;
        this.lviEmbeddedBlocks.UseCompatibleStateImageBehavior = false;
        this.lviEmbeddedBlocks.View = View.List;
        this.lviEmbeddedBlocks.ItemChecked += new ItemCheckedEventHandler(this.OnItemChecked);
        this.cbxEmbeddedBlocksAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.cbxEmbeddedBlocksAll.AutoSize = true;
        this.cbxEmbeddedBlocksAll.Location = new Point(142, 157);
        this.cbxEmbeddedBlocksAll.Name = StringResolver.ResolveString(1755085035);
        this.cbxEmbeddedBlocksAll.Size = new Size(48, 16);
        this.cbxEmbeddedBlocksAll.TabIndex = 8;
        this.cbxEmbeddedBlocksAll.Text = StringResolver.ResolveString(1755084813);
        this.cbxEmbeddedBlocksAll.UseVisualStyleBackColor = true;
        this.cbxEmbeddedBlocksAll.CheckedChanged += new EventHandler(this.OnSelectAllChanged);
        this.cbxMerged.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.cbxMerged.AutoSize = true;
        this.cbxMerged.Location = new Point(12, 251);
        this.cbxMerged.Name = StringResolver.ResolveString(1755085043);
        this.cbxMerged.Size = new Size(48, 16);
        this.cbxMerged.TabIndex = 9;
        this.cbxMerged.Text = StringResolver.ResolveString(1755084996);
        this.cbxMerged.UseVisualStyleBackColor = true;
        this.cbxEmbedded.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.cbxEmbedded.AutoSize = true;
        this.cbxEmbedded.Location = new Point(66, 251);
        this.cbxEmbedded.Name = StringResolver.ResolveString(1755085011);
        this.cbxEmbedded.Size = new Size(48, 16);
        this.cbxEmbedded.TabIndex = 10;
        this.cbxEmbedded.Text = StringResolver.ResolveString(1755084965);
        this.cbxEmbedded.UseVisualStyleBackColor = true;
        this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.tabControl1.Controls.Add(this.tabPage1);
        this.tabControl1.Location = new Point(196, 33);
        this.tabControl1.Name = StringResolver.ResolveString(1755084976);
        this.tabControl1.SelectedIndex = 0;
        this.tabControl1.Size = new Size(435, 349);
        this.tabControl1.TabIndex = 19;
        this.tabPage1.Controls.Add(this.toolStrip1);
        this.tabPage1.Controls.Add(this.shCharListView);
        this.tabPage1.Location = new Point(4, 22);
        this.tabPage1.Name = StringResolver.ResolveString(1755084934);
        this.tabPage1.Padding = new Padding(3);
        this.tabPage1.Size = new Size(427, 323);
        this.tabPage1.TabIndex = 0;
        this.tabPage1.Text = StringResolver.ResolveString(1755084945);
        this.tabPage1.UseVisualStyleBackColor = true;
        this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripLabel3, this.cmbFilterType, this.tsddbtnFilters, this.toolStripDropDownButton1 });
        this.toolStrip1.Location = new Point(3, 3);
        this.toolStrip1.Name = StringResolver.ResolveString(1755079841);
        this.toolStrip1.Size = new Size(421, 25);
        this.toolStrip1.TabIndex = 17;
        this.toolStrip1.Text = StringResolver.ResolveString(1755079841);
        this.toolStripLabel3.Name = StringResolver.ResolveString(1755079971);
        this.toolStripLabel3.Size = new Size(67, 22);
        this.toolStripLabel3.Text = StringResolver.ResolveString(1755085164);
        this.cmbFilterType.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cmbFilterType.Items.AddRange(new object[] { StringResolver.ResolveString(1755085181), StringResolver.ResolveString(1755085122), StringResolver.ResolveString(1755085145), StringResolver.ResolveString(1755085140), StringResolver.ResolveString(1755085091) });
        this.cmbFilterType.Name = StringResolver.ResolveString(1755085116);
        this.cmbFilterType.Size = new Size(121, 25);
        this.cmbFilterType.SelectedIndexChanged += new EventHandler(this.OnGroupingChanged);
        this.tsddbtnFilters.DropDown = this.cmsCharListFilters;
        this.tsddbtnFilters.Image = ImageResources.Bitmap15();
        this.tsddbtnFilters.ImageTransparentColor = Color.Magenta;
        this.tsddbtnFilters.Name = StringResolver.ResolveString(1755085062);
        this.tsddbtnFilters.Size = new Size(84, 22);
        this.tsddbtnFilters.Text = StringResolver.ResolveString(1755085293);
        this.cmsCharListFilters.ItemClicked += new ToolStripItemClickedEventHandler(this.OnFilterClicked);
        this.tsddbtnFilters.DropDownOpening += new EventHandler(this.OnFiltersOpening);
        this.cmsCharListFilters.Name = StringResolver.ResolveString(1755085308);
        this.cmsCharListFilters.OwnerItem = this.tsddbtnFilters;
        this.cmsCharListFilters.Size = new Size(61, 4);
        this.toolStripDropDownButton1.Image = ImageResources.Bitmap11();
        this.toolStripDropDownButton1.ImageTransparentColor = Color.Magenta;
        this.toolStripDropDownButton1.Name = StringResolver.ResolveString(1755085278);
        this.toolStripDropDownButton1.Size = new Size(60, 22);
        this.toolStripDropDownButton1.Text = StringResolver.ResolveString(1755085222);
        this.toolStripDropDownButton1.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.OnDisplayFilterClicked);
        this.toolStripDropDownButton1.DropDownOpening += new EventHandler(this.OnDisplayFiltersOpening);
        this.btnTableDefault.Image = ImageResources.Bitmap30();
        this.btnTableDefault.Location = new Point(196, 4);
        this.btnTableDefault.Name = StringResolver.ResolveString(1755079071);
        this.btnTableDefault.Size = new Size(75, 23);
        this.btnTableDefault.TabIndex = 14;
        this.btnTableDefault.Text = StringResolver.ResolveString(1755085245);
        this.btnTableDefault.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.btnTableDefault.UseVisualStyleBackColor = true;
        this.btnTableDefault.Click += new EventHandler(this.OnSearchClick);
        this.btnSearch.Image = ImageResources.Bitmap07();
        this.btnSearch.Location = new Point(277, 4);
        this.btnSearch.Name = StringResolver.ResolveString(1755085192);
        this.btnSearch.Size = new Size(75, 23);
        this.btnSearch.TabIndex = 15;
        this.btnSearch.Text = StringResolver.ResolveString(1755081053);
        this.btnSearch.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.btnSearch.UseVisualStyleBackColor = true;
        this.AcceptButton = this.btnTableDefault;
        this.AutoScaleDimensions = new SizeF(6f, 12f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(643, 394);
        this.Controls.Add(this.tabControl1);
        this.Controls.Add(this.cbxEmbedded);
        this.Controls.Add(this.cbxMerged);
        this.Controls.Add(this.cbxEmbeddedBlocksAll);
        this.Controls.Add(this.cbxMergedBlocksAll);
        this.Controls.Add(this.btnSearch);
        this.Controls.Add(this.lviEmbeddedBlocks);
        this.Controls.Add(this.lviMergedBlocks);
        this.Controls.Add(this.lbxResultCount);
        this.Controls.Add(this.tbxStroke);
        this.Controls.Add(this.lblIdsSearch);
        this.Controls.Add(this.lblStrokeRange);
        this.Controls.Add(this.tbxResultCount);
        this.Controls.Add(this.lbxRadicalTable);
        this.Controls.Add(this.lbxOriginalTable);
        this.Controls.Add(this.lblOriginalTable);
        this.Controls.Add(this.lblRadicalTable2);
        this.Controls.Add(this.btnTableDefault);
        this.Controls.Add(this.lblRadicalTable1);
        this.Name = StringResolver.ResolveString(1755085214);
        this.Text = StringResolver.ResolveString(1755085421);
        this.Load += new EventHandler(this.OnFormLoad);
        ((ISupportInitialize)this.shCharListView).EndInit();
        this.tabControl1.ResumeLayout(false);
        this.tabPage1.ResumeLayout(false);
        this.tabPage1.PerformLayout();
        this.toolStrip1.ResumeLayout(false);
        this.toolStrip1.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private void OnCopyClick(object sender, EventArgs e)
    {
        this.shCharListView.CopySelectedText();
    }

    private static string FormatBlock(object value)
    {
        return BlockCatalog.GetBlockName((Dict.UnihanBlock)value);
    }

    private static object GetBlockKey(CodePoint item)
    {
        return BlockCatalog.GetBlock(item.GetCode());
    }

    private string FormatBody(object value)
    {
        byte index = (byte)value;
        // The value 63 gets a fixed label instead of an array lookup. Any other value must be a
        // valid index into GetBodies().
        if (index == 63)
        {
            return StringResolver.ResolveString(1755085436);
        }
        return this.dicSource.GetBodies()[index];
    }

    private static object GetBodyKey(CodePointEntry entry)
    {
        return entry.GetSyllable().GetBodyIndex();
    }

    private string FormatTail(object value)
    {
        byte index = (byte)value;
        if (index == 63)
        {
            return StringResolver.ResolveString(1755085436);
        }
        return this.dicSource.GetTails()[index];
    }

    private static object GetTailKey(CodePointEntry entry)
    {
        return entry.GetSyllable().GetTailIndex();
    }

    private static string FormatText(object value)
    {
        return value as string;
    }

    /// <summary>
    /// The key is the head index plus one, a separator and the head text. For example, head index 0
    /// gives a key that begins with "1".
    /// </summary>
    private static object GetHeadKey(CodePointEntry entry)
    {
        return string.Concat((entry.GetSyllable().GetHeadIndex() + 1).ToString(), StringResolver.ResolveString(1755085429), entry.GetSyllable().GetHead());
    }

    private static string FormatFlag(object value)
    {
        // A non-zero flag is shown as its number with a suffix. Zero gets its own fixed label.
        if ((byte)value != 0)
        {
            return string.Concat((byte)value, StringResolver.ResolveString(1755085378));
        }
        return StringResolver.ResolveString(1755085401);
    }

    private static object GetFlagKey(CodePointEntry entry)
    {
        return ResourceData.GetFlag(entry.GetCode());
    }

    /// <summary>
    /// OR over the display filters: an item passes as soon as one option matches its code, and with
    /// no options set nothing passes.
    /// </summary>
    private bool MatchesDisplayFilters(object item)
    {
        CodePoint codePoint = item as CodePoint;
        foreach (FilterOption<bool> option in this.displayFilters)
        {
            if (option.Matches(codePoint.GetCode()))
            {
                return true;
            }
        }
        return false;
    }

    private sealed partial class SearchCriteria
    {
        private int[] bodyIndices;
        private int[] tailIndices;
        private int[] toneIndices;
        private byte variantMode;
        private Dict.UnihanBlock[] blocks;

        public SearchCriteria(int[] bodies, int[] tails, int[] tones, byte mode, Dict.UnihanBlock[] selectedBlocks)
        {
            this.SetBodyIndices(bodies);
            this.SetTailIndices(tails);
            this.SetToneIndices(tones);
            this.SetVariantMode(mode);
            this.SetBlocks(selectedBlocks);
        }
    }

    private sealed partial class CodePointEntry : CodePoint
    {
        private int codeValue;
        private SyllableBase syllable;

        public CodePointEntry(int code, SyllableBase entrySyllable)
        {
            this.SetCodeValue(code);
            this.SetSyllable(entrySyllable);
        }
    }

    /// <summary>
    /// Orders entries by their syllables' own comparison. Equal syllables fall back to comparing
    /// character codes, so items keep a fixed order.
    /// </summary>
    private sealed class ByKeyComparer : IComparer<ListItem>
    {
        public int Compare(ListItem x, ListItem y)
        {
            SyllableBase first = (x.GetTag() as CodePointEntry).GetSyllable();
            SyllableBase second = (y.GetTag() as CodePointEntry).GetSyllable();
            int result = first.CompareTo(second);
            if (result == 0)
            {
                return CharacterListView.CodePointComparer.CompareCodes((x.GetTag() as CodePointEntry).GetCode(), (y.GetTag() as CodePointEntry).GetCode());
            }
            return result;
        }
    }

    /// <summary>
    /// Orders by head index, then tail index, then body index, and last by character code.
    /// </summary>
    private sealed class ByHeadComparer : IComparer<ListItem>
    {
        public int Compare(ListItem x, ListItem y)
        {
            SyllableBase first = (x.GetTag() as CodePointEntry).GetSyllable();
            SyllableBase second = (y.GetTag() as CodePointEntry).GetSyllable();
            int result = first.GetHeadIndex().CompareTo(second.GetHeadIndex());
            if (result == 0)
            {
                result = first.GetTailIndex().CompareTo(second.GetTailIndex());
                if (result == 0)
                {
                    result = first.GetBodyIndex().CompareTo(second.GetBodyIndex());
                    if (result == 0)
                    {
                        return CharacterListView.CodePointComparer.CompareCodes((x.GetTag() as CodePointEntry).GetCode(), (y.GetTag() as CodePointEntry).GetCode());
                    }
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Orders by body index, then tail index, then head index, and last by code. This is the
    /// comparer set at load.
    /// </summary>
    private sealed class ByBodyComparer : IComparer<ListItem>
    {
        public int Compare(ListItem x, ListItem y)
        {
            SyllableBase first = (x.GetTag() as CodePointEntry).GetSyllable();
            SyllableBase second = (y.GetTag() as CodePointEntry).GetSyllable();
            int result = first.GetBodyIndex().CompareTo(second.GetBodyIndex());
            if (result == 0)
            {
                result = first.GetTailIndex().CompareTo(second.GetTailIndex());
                if (result == 0)
                {
                    result = first.GetHeadIndex().CompareTo(second.GetHeadIndex());
                    if (result == 0)
                    {
                        return CharacterListView.CodePointComparer.CompareCodes((x.GetTag() as CodePointEntry).GetCode(), (y.GetTag() as CodePointEntry).GetCode());
                    }
                }
            }
            return result;
        }
    }

    private sealed partial class FilterDebounce
    {
        public Timer debounceTimer;
        public CharacterBrowserForm owner;
    }
}
