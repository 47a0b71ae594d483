/*
 * Tests a workspace object, BlockSource, built on a settings file in a per-test temp folder,
 * together with the forms that edit it. Settings and dictionary lists are changed and saved, then
 * checked by building a second workspace on the same file. Dictionaries are real .hzx files
 * written by WriteDictionary, each holding one bool filter. The dialog tests set private controls
 * through reflection and then assert on the workspace itself, which shows that the forms write
 * straight into it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dict;
using Xunit;

public class WorkspaceTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own folder, and Dispose
    /// deletes it with all its contents.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "ws-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Shared by every workspace that NewWorkspace builds, so loading errors from any of them
    /// collect here.
    /// </summary>
    readonly List<DataFormatException> errors = new List<DataFormatException>();

    public WorkspaceTests() { Directory.CreateDirectory(folder); }

    public void Dispose() { Directory.Delete(folder, true); }

    /// <summary>
    /// Each call builds a fresh workspace on the same settings.xml, so a second call reads back
    /// what the first one saved.
    /// </summary>
    BlockSource NewWorkspace() { return new BlockSource(Path.Combine(folder, "settings.xml"), errors); }

    /// <summary>
    /// Writes a dictionary whose header name is the given name and that holds one bool filter over
    /// the block ranges, with only code point 0x4E2D set. The file is disposed before the path is
    /// returned, so callers load a closed, complete file.
    /// </summary>
    string WriteDictionary(string name)
    {
        string path = Path.Combine(folder, name + ".hzx");
        DictionaryFile file = DictionaryFile.Create(path, new PackageInfo(name, "", "", ""));
        FilterOption<bool> filter = new FilterOption<bool>("filter " + name, RangeTypes.FromBlocks<bool>(BlockCatalog.GetRanges()));
        filter.Set(0x4E2D, true);
        file.WriteTypedBlock(filter);
        file.Save();
        file.Dispose();
        return path;
    }

    /// <summary>
    /// Reads a non-public instance field by name. If no such field exists, GetField returns null
    /// and the call throws.
    /// </summary>
    static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    // The click is reported by the strip the button stands in: the toolbar, or its overflow menu when
    // the dialog is too narrow for the toolbar.
    static void Click(MainForm3 dialog, string button)
    {
        ToolStripItem item = Field<ToolStripItem>(dialog, button);
        // GetCurrentParent returns whichever strip holds the item at this moment, so layout must
        // already have run for the item to be in the overflow menu.
        typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(item.GetCurrentParent(), new object[] { new ToolStripItemClickedEventArgs(item) });
    }

    static string[] Names(BlockSource source)
    {
        // Header names of the loaded dictionaries, in collection order.
        return source.GetContexts().Select(c => c.GetFile().GetHeader().GetName()).ToArray();
    }

    [Fact]
    public void SettingsAreWrittenAndReadBackByANewWorkspace()
    {
        BlockSource source = NewWorkspace();
        // No settings file exists yet, and the workspace is still ready.
        Assert.True(source.GetStatus().IsReady());
        // A fresh workspace has no background colour; "none" must survive the file as Transparent.
        source.Save();
        Assert.Equal(Color.Transparent, NewWorkspace().GetDisplaySettings().GetBackColor());

        // Every setting below differs from its default, so reading it back proves that it was
        // saved.
        GlyphSource display = source.GetDisplaySettings();
        display.SetFontSize(150);
        display.SetSortMode(SortMode.Large);
        display.SetFontName("WenQuanYi Micro Hei");
        display.SetBackColor(Color.FromArgb(255, 0, 16));
        display.SetHidePinyin(true);
        display.GetBlockStyle(UnihanBlock.ExtensionB).SetColor(Color.FromArgb(0, 128, 0));
        source.GetSearchOptions().SetHistoryExactMatch(true);
        source.GetSearchOptions().GetConversionOptions().SetSVTone(true);
        source.GetSearchOptions().GetQuickSearchOptions().SetAutoClear(true);
        source.GetOptions().GetSortOrderSetting().SetStoredValue(2);
        source.GetOptions().ListOptions.SetClickCopies(true);
        source.GetOptions().ExtendedOptions.SetFifthOption(true);
        source.AppPrefs().SearchPrefs().SetQueryForm(3);
        source.Save();

        // A second workspace on the same file sees only what was saved.
        BlockSource reread = NewWorkspace();
        display = reread.GetDisplaySettings();
        Assert.Equal(150, display.GetFontSize());
        Assert.Equal(SortMode.Large, display.GetSortMode());
        Assert.Equal("WenQuanYi Micro Hei", display.GetFontName());
        // Colours are compared as ARGB values because Color equality also compares name and
        // known-colour state, which a read-back colour need not share.
        Assert.Equal(Color.FromArgb(255, 0, 16).ToArgb(), display.GetBackgroundColor().ToArgb());
        Assert.True(display.GetHidePinyin());
        Assert.Equal(Color.FromArgb(0, 128, 0).ToArgb(), display.GetBlockStyle(UnihanBlock.ExtensionB).GetColor().ToArgb());
        // A block style that was never set reads back as the system window text colour.
        Assert.Equal(SystemColors.WindowText, display.GetBlockStyle(UnihanBlock.Unified).GetColor());
        Assert.True(reread.GetSearchOptions().HistoryExactMatch());
        // Settings that were never touched read back false, except the fourth extended option,
        // which reads back true.
        Assert.False(reread.GetSearchOptions().HistoryUseDictionaries());
        Assert.True(reread.GetSearchOptions().GetConversionOptions().SVTone());
        Assert.True(reread.GetSearchOptions().GetQuickSearchOptions().AutoClear());
        Assert.Equal(2, reread.GetOptions().GetSortOrderSetting().StoredValue());
        Assert.True(reread.GetOptions().ClickCopies());
        Assert.False(reread.GetOptions().IsAutoSearchEnabled());
        Assert.True(reread.GetOptions().ExtendedOptions.GetFifthOption());
        Assert.False(reread.GetOptions().ExtendedOptions.GetSixthOption());
        Assert.True(reread.GetOptions().ExtendedOptions.GetFourthOption());
        Assert.Equal(3, reread.AppPrefs().SearchPrefs().QueryForm());

        // ResetStyles also clears the ExtensionB colour set above.
        display.ResetStyles();
        Assert.Equal(SystemColors.WindowText, display.GetBlockStyle(UnihanBlock.ExtensionB).GetColor());
    }

    [Fact]
    public void DictionariesAreAddedRemovedAndKeptInOrderAcrossWorkspaces()
    {
        BlockSource source = NewWorkspace();
        ContextCollection contexts = source.GetContexts();
        contexts.AddFile(WriteDictionary("a"));
        contexts.AddFile(WriteDictionary("b"));
        contexts.AddFile(WriteDictionary("c"));
        // The same file twice is loaded once.
        contexts.AddFile(Path.Combine(folder, "a.hzx"));
        // Three files were added, and the repeated path did not add a fourth.
        Assert.Equal(3, contexts.GetLoadedCount());
        // Trace: removing index 0 leaves b, c; reversing gives c, b; so c is disabled and b is
        // auto-indexed.
        contexts.RemoveContext(contexts[0]);
        contexts.Reverse();
        contexts[0].SetEnabled(false);
        contexts[1].SetAutoIndex(true);
        source.Save();

        BlockSource reread = NewWorkspace();
        // Both saved dictionaries loaded again without errors.
        Assert.Empty(errors);
        Assert.Equal(new[] { "c", "b" }, Names(reread));
        Assert.False(reread.GetContexts()[0].IsEnabled());
        Assert.True(reread.GetContexts()[1].IsEnabled());
        Assert.True(reread.GetContexts()[1].GetAutoIndex());
        // The dictionary's filters are what the finders offer in their filter menus.
        Assert.True(reread.GetContexts()[0].HasFilters());
        // The single filter is the one WriteDictionary set for code point 0x4E2D.
        Assert.True(reread.GetContexts()[0].GetFilterOptions().Single().Matches(0x4E2D));
        // Listed folders may end with a separator, so it is trimmed before comparing.
        Assert.Contains(folder, reread.GetFolders().Select(f => f.TrimEnd(Path.DirectorySeparatorChar)));
    }

    [Fact]
    public void TheDictionaryFolderIsListedOnceWhenADictionaryInItIsLoaded()
    {
        BlockSource source = NewWorkspace();
        // The file name comes from the per-test folder name, so it does not clash with other files
        // in the default folder.
        string path = Path.Combine(DictionaryFile.DefaultFolder, Path.GetFileName(folder) + ".hzx");
        Directory.CreateDirectory(DictionaryFile.DefaultFolder);
        File.Copy(WriteDictionary("d"), path);
        try
        {
            source.GetContexts().AddFile(path);
            // The default folder appears exactly once.
            Assert.Equal(new[] { DictionaryFile.DefaultFolder }, source.GetFolders());
            // The context is removed before the file is deleted in the finally block.
            source.GetContexts().RemoveContext(source.GetContexts().Last());
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void ScanningAFolderLoadsDictionariesAndReportsAFileThatIsNone()
    {
        string good = WriteDictionary("good");
        string sub = Directory.CreateDirectory(Path.Combine(folder, "sub")).FullName;
        string bad = Path.Combine(sub, "bad.hzx");
        // bad.hzx has the dictionary extension but not a dictionary's contents, and notes.txt has
        // another extension.
        File.WriteAllText(bad, "not a dictionary, but long enough to hold a header");
        File.WriteAllText(Path.Combine(sub, "notes.txt"), "ignored");

        ContextCollection contexts = NewWorkspace().GetContexts();
        List<DataFormatException> scanErrors = new List<DataFormatException>();
        // Passing true makes the scan reach sub, which is why bad.hzx is reported.
        contexts.AddFolder(folder, true, scanErrors);
        // Only the good file is loaded, and notes.txt is neither loaded nor reported.
        Assert.Equal(new[] { Path.GetFullPath(good) }, contexts.Select(c => c.GetFile().GetFilePath()));
        Assert.Equal(Path.GetFullPath(bad), Assert.Single(scanErrors).GetPath());

        // A second scan finds nothing new.
        contexts.AddFolder(folder, true, new List<DataFormatException>());
        // The count stays at one.
        Assert.Equal(1, contexts.GetLoadedCount());
    }

    [Fact]
    public void OptionsDialogWritesEachSettingThroughAndKeepsTheOrder()
    {
        BlockSource source = NewWorkspace();
        source.GetContexts().AddFile(WriteDictionary("a"));
        source.GetContexts().AddFile(WriteDictionary("b"));
        // The third argument is false here; the second dialog below passes true and shows only the
        // filter tab.
        using (MainForm3 dialog = new MainForm3(null, source, false))
        {
            // Shown so that the controls exist and changes made through them reach the workspace.
            dialog.Show();
            Field<NumericUpDown>(dialog, "numPrimaryFontSize").Value = 250;
            // This relies on the combo box listing sort modes in SortMode order.
            Field<ComboBox>(dialog, "cmbSortMode").SelectedIndex = (int)SortMode.Smaller;
            Field<CheckBox>(dialog, "chkNoBackColor").Checked = true;
            Field<CheckBox>(dialog, "chkSimplified").Checked = true;
            // Checking this box is later seen as AutoExpand on the quick search options.
            Field<CheckBox>(dialog, "chkAutoQuickSearch").Checked = true;
            Field<CheckBox>(dialog, "chkHistoryUseDict").Checked = true;
            ItemListView files = Field<ItemListView>(dialog, "fileList");
            // Item 0 is a, which becomes disabled; item 1 is b, which is selected and then moved
            // to the top, giving b, a.
            files.Items[0].Checked = false;
            files.Items[1].Selected = true;
            // Narrow enough that move-to-top stands in the toolbar's overflow menu.
            dialog.Width = 420;
            // Lets layout run so the button moves into the overflow menu before it is clicked.
            Application.DoEvents();
            Click(dialog, "btnMoveToTop");
            dialog.Close();
        }
        // No Save call is made, so these asserts check that the dialog wrote into the workspace
        // object itself.
        Assert.Equal(250, source.GetDisplaySettings().GetFontSize());
        Assert.Equal(SortMode.Smaller, source.GetDisplaySettings().GetSortMode());
        Assert.Equal(Color.Transparent, source.GetDisplaySettings().GetBackColor());
        Assert.True(source.GetSearchOptions().GetConversionOptions().Simplified());
        Assert.True(source.GetSearchOptions().GetQuickSearchOptions().AutoExpand());
        Assert.True(source.GetSearchOptions().HistoryUseDictionaries());
        Assert.Equal(new[] { "b", "a" }, Names(source));
        Assert.False(source.GetContexts()[1].IsEnabled());
        Assert.True(source.GetContexts()[0].IsEnabled());

        using (MainForm3 dialog = new MainForm3(null, source, true))
        {
            dialog.Show();
            // Assert.Single returns the only tab, which must be the filter tab instance.
            Assert.Same(Field<TabPage>(dialog, "tabFilter"), Assert.Single(Field<TabControl>(dialog, "tabSettings").TabPages.Cast<TabPage>()));
            dialog.Close();
        }
    }

    [Fact]
    public void PropertiesDialogShowsTheDictionaryHeader()
    {
        BlockSource source = NewWorkspace();
        string path = Path.Combine(folder, "d.hzx");
        PackageInfo header = new PackageInfo("name", "1.0", "category", "source");
        // This one field definition becomes the first row of hdxSearchResultsListView.
        header.GetGroups().Add(new FieldDefinition("field", "entry", "label", ""));
        DictionaryFile file = DictionaryFile.Create(path, header);
        file.Save();
        file.Dispose();
        source.GetContexts().AddFile(path);
        using (DetailsForm details = new DetailsForm())
        {
            details.SetContext(source.GetContexts()[0]);
            details.Show();
            Assert.Equal("name", Field<Label>(details, "label7").Text);
            Assert.Equal("1.0", Field<TextBox>(details, "versionTextBox").Text);
            Assert.StartsWith("source", Field<TextBox>(details, "fieldsTextBox").Text);
            Assert.Equal("category", Field<TextBox>(details, "copyrightTextBox").Text);
            Assert.Equal(Path.GetFullPath(path), Field<TextBox>(details, "titleTextBox").Text);
            // Checking the box sets auto-index on the context straight away.
            Field<CheckBox>(details, "autoIndexCheckBox").Checked = true;
            Assert.True(source.GetContexts()[0].GetAutoIndex());

            ItemListView fields = Field<ItemListView>(details, "hdxSearchResultsListView");
            Assert.Contains(Field<TabPage>(details, "hdxTabPage"), Field<TabControl>(details, "tabControl").TabPages.Cast<TabPage>());
            Assert.Equal("field", fields.Items[0].Text);
            ContextMenuStrip menu = Field<ContextMenuStrip>(details, "hdxSearchResultsContextMenuStrip");
            // Calls the menu handler directly with the item keyed "S1755085349"; afterwards the
            // header's first group is no longer visible.
            typeof(DetailsForm).GetMethod("contextMenu_ItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(details, new object[] { menu, new ToolStripItemClickedEventArgs(menu.Items["S1755085349"]) });
            Assert.False(source.GetContexts()[0].GetDictionary().GetHeader().GetGroups()[0].IsVisible());
        }
    }

    [Fact]
    public void AnOpenToolWindowTakesTheNewSortModeWhenInvalidatedAndHidesOnClose()
    {
        BlockSource source = NewWorkspace();
        using (MainForm main = new MainForm())
        using (AnnotatedCharacterBrowser window = new AnnotatedCharacterBrowser())
        {
            window.SetWorkspace(source);
            // The window is linked to a main form that is never shown.
            window.SetLinkedForm(main);
            window.Show();
            ListView results = Field<ListView>(window, "results");
            // 80 by 80 is the tile size for a new workspace's sort mode.
            Assert.Equal(new Size(80, 80), results.TileSize);
            source.GetDisplaySettings().SetSortMode(SortMode.Larger);
            window.Invalidate();
            // After the mode changes to Larger and the window is invalidated, tiles are 128 by
            // 128.
            Assert.Equal(new Size(128, 128), results.TileSize);
            // Close only hides this window, so disposal is left to the using block.
            window.Close();
            Assert.False(window.Visible);
            Assert.False(window.IsDisposed);
        }
    }
}
