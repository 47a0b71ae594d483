using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The three finders on the built character data (data/characters.txt): each search goes through the
// window's own handler, and the test reads the characters the result list then holds.
public class FinderTests : IDisposable
{
    private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
    private readonly List<Form> forms = new List<Form>();

    public void Dispose()
    {
        foreach (Form form in forms)
            form.Dispose();
    }

    private T Open<T>(T form) where T : HideOnCloseForm
    {
        typeof(HideOnCloseForm).GetField("blockSource", Private).SetValue(form, new BlockSource(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), new List<DataFormatException>()));
        typeof(HideOnCloseForm).GetField("linkedForm", Private).SetValue(form, new Form());
        forms.Add(form);
        form.Show();
        Application.DoEvents();
        return form;
    }

    private static T Get<T>(object form, string name)
    {
        return (T)form.GetType().GetField(name, Private).GetValue(form);
    }

    private static object Call(object target, string name, params object[] args)
    {
        return target.GetType().GetMethod(name, Private).Invoke(target, args);
    }

    // The characters of the list's items, in code point order.
    private static string Found(ItemListView list)
    {
        return string.Concat(list.GetObjects().Cast<CodePoint>().Select(item => item.GetCode()).OrderBy(cp => cp).Select(char.ConvertFromUtf32));
    }

    // Focuses the list item whose model matches.
    private static void Focus(ItemListView list, Func<object, bool> match)
    {
        for (int i = 0; i < list.Items.Count; i++)
            if (match(list.GetItem(i)))
                list.FocusedItem = list.Items[i];
    }

    private MainForm2 ComponentFinder()
    {
        MainForm2 form = Open(new MainForm2());
        Get<CheckBox>(form, "autoSearchCheckBox").Checked = false;
        Get<CheckBox>(form, "frequentShapeReplacementsCheckBox").Checked = false;
        Get<CheckBox>(form, "alsoExpandSearchCheckBox").Checked = false;
        Get<CheckBox>(form, "strokeCountDownCheck").Checked = false;
        return form;
    }

    private static string SearchComponents(MainForm2 form, string query)
    {
        Get<SearchComboBox>(form, "queryBox").Text = query;
        Call(form, "ClickSearch", null, EventArgs.Empty);
        return Found(Get<CharacterListView>(form, "resultsView"));
    }

    [Fact]
    public void ComponentSearchFindsTheCharactersHoldingEveryComponent()
    {
        MainForm2 form = ComponentFinder();
        Assert.Equal("呆杏", SearchComponents(form, "木口"));
        Assert.Equal("2", Get<TextBox>(form, "querySize").Text);
    }

    [Fact]
    public void ComponentRulesRepeatCountsIntersectionAndUnknownComponents()
    {
        MainForm2 form = ComponentFinder();
        // A digit after a component asks for at least that many; typing it twice asks for two.
        Assert.Equal("吕品", SearchComponents(form, "口2"));
        Assert.Equal("吕品", SearchComponents(form, "口口"));
        Assert.Equal("品", SearchComponents(form, "口3"));
        Assert.Equal("林森", SearchComponents(form, "木2"));
        // The sets of the components are intersected: 木 and 目 meet in 想 and 相 only.
        Assert.Equal("想相", SearchComponents(form, "目木"));
        // A component nothing holds empties the result.
        Assert.Equal("", SearchComponents(form, "木龘"));
    }

    [Fact]
    public void ComponentPaletteAddsTheActivatedComponentToTheQuery()
    {
        MainForm2 form = ComponentFinder();
        Get<TabControl>(form, "formsTabControl").SelectedIndex = 1;
        Application.DoEvents();
        Focus(Get<CharacterListView>(form, "touchPane"), item => ((CodePoint)item).GetCode() == '口');
        Get<SearchComboBox>(form, "queryBox").Text = "木";
        Call(form, "OnTouchCharSelect", null, EventArgs.Empty);
        Assert.Equal("木口", Get<SearchComboBox>(form, "queryBox").Text);
    }

    [Fact]
    public void ExpansionsAddTheRelatedFormsAndTheVariantsOfAComponent()
    {
        MainForm2 form = ComponentFinder();
        Get<CheckBox>(form, "alsoExpandSearchCheckBox").Checked = true;
        Assert.Equal("氵", SearchComponents(form, "水"));
        // The related forms come from the cluster file in the data folder.
        Get<CheckBox>(form, "expandSimplifications").Checked = true;
        Assert.Equal("氵汉沐河漢", SearchComponents(form, "水"));
        Get<CheckBox>(form, "strokeCountDownCheck").Checked = true;
        Assert.Equal("亻他休体", SearchComponents(form, "人"));
    }

    [Fact]
    public void ADoubleClickOnTheEmptyResultListDoesNothing()
    {
        // Mono raises ItemActivate for a double-click anywhere in the list, item or not.
        Call(Get<CharacterListView>(ComponentFinder(), "resultsView"), "OnItemActivate", EventArgs.Empty);
    }

    private static void Select(ListBox list, int index)
    {
        list.ClearSelected();
        list.SetSelected(index, true);
    }

    [Fact]
    public void MarkMenuFramesTheTilesOfTheChosenList()
    {
        MainForm2 form = ComponentFinder();
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        FilterOption<bool> chosen = new FilterOption<bool>("chosen", RangeTypes.FromBlocks<bool>(BlockCatalog.GetRanges()));
        chosen.Set('杏', true);
        using (DictionaryFile file = DictionaryFile.Create(path, new PackageInfo("marks", null, null, null)))
            file.WriteTypedBlock(chosen);
        ((BlockSource)typeof(HideOnCloseForm).GetField("blockSource", Private).GetValue(form)).GetContexts().AddFile(path);
        SearchComponents(form, "木口");
        Call(form, "PopulateQueryFormGroupingsMenu", null, EventArgs.Empty);
        // A click on a menu item raises the menu's ItemClicked (Mono raises no DropDownItemClicked
        // for a drop-down the designer assigns).
        ContextMenuStrip menu = Get<ContextMenuStrip>(form, "queryFormsMenu");
        typeof(ToolStrip).GetMethod("OnItemClicked", Private).Invoke(menu, new object[] { new ToolStripItemClickedEventArgs(menu.Items[0]) });
        Assert.Equal(new[] { "chosen" }, Get<CharacterListView>(form, "resultsView").GetProvider().GetActiveFilters().Select(option => option.GetName()));
    }

    // Selects list entries (0 is "any") and clicks the search button of a pronunciation browser.
    private static string Browse(CharacterBrowserForm form, int body, int tail)
    {
        Select(Get<ListBox>(form, "lbxRadicalTable"), body + 1);
        Select(Get<ListBox>(form, "lbxOriginalTable"), tail + 1);
        Call(form, "OnSearchClick", null, EventArgs.Empty);
        return Found(Get<CharacterListView>(form, "shCharListView"));
    }

    [Fact]
    public void PronunciationBrowserFindsTheCharactersOfASyllable()
    {
        CharacterBrowserForm form = Open(new CharacterBrowserForm(new GlyphSetOne()));
        Assert.Equal("木沐目", Browse(form, 2, 4));
        Assert.Equal("3", Get<TextBox>(form, "tbxResultCount").Text);
    }

    // A pronunciation system whose syllable groups the data lacks.
    private sealed class NoData : CharacterSource
    {
        readonly GlyphSetOne s = new GlyphSetOne();
        public override string GetDataName() => "none";
        public override string GetTitle() => s.GetTitle();
        public override System.Drawing.Bitmap GetIconSource() => s.GetIconSource();
        public override string[] GetBodies() => s.GetBodies();
        public override string[] GetTails() => s.GetTails();
        public override string[] GetTones() => s.GetTones();
        public override SyllableBase GetSyllable(int key) => s.GetSyllable(key);
        public override string GetToneText(string tail, int index) => s.GetToneText(tail, index);
        public override bool IsToneMark(char c) => s.IsToneMark(c);
        public override SyllableBase ParseSyllable(string text) => s.ParseSyllable(text);
    }

    [Fact]
    public void PronunciationBrowserWhoseDataFailsToLoadFindsNothing()
    {
        // Closes the error message the load shows.
        Timer close = new Timer { Interval = 200 };
        close.Tick += delegate { foreach (Form f in Application.OpenForms) if (f.Modal) { f.Close(); break; } };
        close.Start();
        CharacterBrowserForm form = Open(new CharacterBrowserForm(new NoData()));
        close.Dispose();
        Assert.Equal("", Browse(form, 2, 4));
        Assert.Equal("0", Get<TextBox>(form, "tbxResultCount").Text);
        // The load made this form the owner of later error boxes; it is disposed with the test.
        UiHelper.SetMessageOwner(null);
    }

    [Fact]
    public void PronunciationRulesVariantModeTonesAndBlocks()
    {
        CharacterBrowserForm form = Open(new CharacterBrowserForm(new GlyphSetOne()));
        Assert.Equal("体體", Browse(form, 5, 3));
        // The first box alone hides characters that have a traditional form, the second alone those
        // that have a simplified form.
        Get<CheckBox>(form, "cbxEmbedded").Checked = false;
        Assert.Equal("體", Browse(form, 5, 3));
        Get<CheckBox>(form, "cbxEmbedded").Checked = true;
        Get<CheckBox>(form, "cbxMerged").Checked = false;
        Assert.Equal("体", Browse(form, 5, 3));
        Get<CheckBox>(form, "cbxMerged").Checked = true;
        // Only the checked tones and blocks are searched.
        ListView tones = Get<ListView>(form, "lviEmbeddedBlocks");
        tones.Items[2].Checked = false;
        Assert.Equal("", Browse(form, 5, 3));
        tones.Items[2].Checked = true;
        Get<ListView>(form, "lviMergedBlocks").Items[0].Checked = false;
        Assert.Equal("", Browse(form, 2, 4));
    }

    // A combining grave at the end of typed pronunciation text reads as the tone digit 4, a macron as
    // tone one, and the mark is cut off the final (the stand-in tables leave only the empty final
    // known); no syllable equals null.
    [Fact]
    public void PronunciationTextTakesACombiningToneMark()
    {
        CharacterSource pinyin = new GlyphSetOne();
        Assert.Equal(pinyin.ParseSyllable("4"), pinyin.ParseSyllable("\u0300"));
        SyllableBase first = pinyin.ParseSyllable("\u0304");
        Assert.True(first.IsComplete());
        Assert.Equal(0, first.GetHeadIndex());
        Assert.False(first == null);
        Assert.True(first != null);
    }

    // Picks a radical in the grid, sets the residual strokes and clicks search.
    private static string ByRadical(AnnotatedCharacterBrowser form, int radical, int from, int to, bool exact)
    {
        Focus(Get<ItemListView>(form, "searchbox"), item => ((CharacterInfo)item).GetNumber() == radical);
        Call(form, "searchbox_SelectedIndexChanged", null, EventArgs.Empty);
        Get<RadioButton>(form, exact ? "radioButtonStroke1" : "radioButtonStroke2").Checked = true;
        Get<NumericUpDown>(form, "numericUpDownStroke2").Value = to;
        Get<NumericUpDown>(form, "numericUpDownStroke1").Value = from;
        Call(form, "buttonSearch_Click", null, EventArgs.Empty);
        return Found(Get<CharacterListView>(form, "results"));
    }

    [Fact]
    public void RadicalBrowserFindsCharactersByRadicalAndResidualStrokes()
    {
        AnnotatedCharacterBrowser form = Open(new AnnotatedCharacterBrowser());
        Assert.Equal("木本李杏", ByRadical(form, 75, 0, 3, false));
        Assert.Equal("4", Get<TextBox>(form, "textBoxSearchResultsCount").Text);
    }

    [Fact]
    public void RadicalGridFiltersByStrokeCountCharacterOrName()
    {
        AnnotatedCharacterBrowser form = Open(new AnnotatedCharacterBrowser());
        TextBox filter = Get<TextBox>(form, "textBoxRadicalStroke");
        Func<int[]> shown = () => Get<ItemListView>(form, "searchbox").GetVisibleItems().Cast<CharacterInfo>().Select(info => info.GetNumber()).OrderBy(n => n).ToArray();
        filter.Text = "17";
        Assert.Equal(new[] { 214 }, shown());
        // A character stands for its radicals: 呆 is filed under 30 and 75.
        filter.Text = "呆";
        Assert.Equal(new[] { 30, 75 }, shown());
        filter.Text = "185";
        Assert.Equal(new[] { 185 }, shown());
    }

    [Fact]
    public void RadicalRulesResidualRangesVariantModeAndBlocks()
    {
        AnnotatedCharacterBrowser form = Open(new AnnotatedCharacterBrowser());
        // Exact mode searches the first box's count only.
        Assert.Equal("林", ByRadical(form, 75, 4, 9, true));
        // Raising the start past the end pulls the end up with it.
        Assert.Equal("森", ByRadical(form, 75, 8, 2, false));
        Assert.Equal(8m, Get<NumericUpDown>(form, "numericUpDownStroke2").Value);
        Assert.Equal("体", ByRadical(form, 9, 5, 5, false));
        // Simplified alone hides characters that have a traditional form.
        Get<CheckBox>(form, "checkBoxTraditional").Checked = false;
        Assert.Equal("", ByRadical(form, 9, 5, 5, false));
        Get<CheckBox>(form, "checkBoxTraditional").Checked = true;
        Get<ListView>(form, "listViewAvailibleSets").Items[0].Checked = false;
        Assert.Equal("", ByRadical(form, 75, 0, 3, false));
    }
}
