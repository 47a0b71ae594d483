using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

public class MainFormTests : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "mf-" + Guid.NewGuid().ToString("N"));
    readonly string configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
    readonly MainForm form;

    // A dictionary "test" with a field group, a keyword file and entries for 字, 漢字 and 漢字學; the main
    // window opens with its settings in the test folder and adds the dictionary through its folder command.
    public MainFormTests()
    {
        Directory.CreateDirectory(Path.Combine(folder, "dict"));
        WriteDictionary(Path.Combine(folder, "dict", "test.hzx"), "test");
        Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
        form = new MainForm();
        form.Show();
        Pump();
        form.ExecuteCommand("S1755079231", Path.Combine(folder, "dict"));
    }

    public void Dispose()
    {
        foreach (Form window in Field<List<Form>>("openForms"))
            window.Dispose();
        form.Close();
        form.Dispose();
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
        Directory.Delete(folder, true);
    }

    internal static void WriteDictionary(string path, string name)
    {
        PackageInfo info = new PackageInfo(name, "label", "", "");
        info.GetEntries().Add(new MetaEntry("main", "main"));
        info.GetGroups().Add(new FieldDefinition("meaning", "main", "", ""));
        info.GetKeywords().Add("note.png");
        DictionaryFile file = DictionaryFile.Create(path, info);
        file.AddStringKey("字", new List<DataEntry> { new DataEntry(0, "character entry") });
        file.AddStringKey("漢字", new List<DataEntry> { new DataEntry(0, "word entry") });
        file.AddStringKey("漢字學", new List<DataEntry> { new DataEntry(0, "study entry") });
        file.AddLink(new Link("note.png", new byte[] { 1, 2, 3, 250 }));
        file.FlushBlock();
        file.Save();
        file.Dispose();
    }

    static void Pump()
    {
        for (int i = 0; i < 50; i++)
        {
            Application.DoEvents();
            Thread.Sleep(2);
        }
    }

    T Field<T>(string name)
    {
        return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    void Call(string handler, object sender, EventArgs e)
    {
        typeof(MainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { sender, e });
        Pump();
    }

    HtmlElement Body { get { return Field<WebBrowser>("webBrowser1").Document.Body; } }

    string LookUp(string text)
    {
        Field<TextBox>("textBox1").Text = text;
        Call("OnLookupClick", form, EventArgs.Empty);
        return Body.InnerText;
    }

    [Fact]
    public void ACharacterShowsItsEntriesUnderTheDictionaryTitle()
    {
        string page = LookUp("字");
        Assert.Contains("test", page);
        Assert.Contains("character entry", page);
        Assert.DoesNotContain("word entry", page);
    }

    [Fact]
    public void AWordShowsItsEntries()
    {
        string page = LookUp("漢字");
        Assert.Contains("word entry", page);
        Assert.DoesNotContain("character entry", page);
    }

    [Fact]
    public void ALookupAfterTheBrowserIsRefreshedShowsItsEntries()
    {
        // Mono refreshes the browser when a modal dialog (the options dialog) disables its window.
        Field<WebBrowser>("webBrowser1").Refresh();
        Pump();
        Assert.Contains("character entry", LookUp("字"));
    }

    [Fact]
    public void FieldsShowWithAffixesMergedValuesJoinedHiddenOnesLeftOutAndLinksAsMarkup()
    {
        PackageInfo info = new PackageInfo("fields", "", "", "");
        info.GetEntries().Add(new MetaEntry("main", "main"));
        IList<FieldDefinition> fields = info.GetGroups();
        fields.Add(new FieldDefinition("meaning", "main", "", ""));
        fields[0].SetPrefix("(");
        fields[0].SetSuffix(")");
        fields.Add(new FieldDefinition("alias", "main", "", ""));
        fields[1].SetMultiValued(true);
        fields.Add(new FieldDefinition("secret", "main", "", ""));
        fields[2].SetHidden(true);
        fields.Add(new FieldDefinition("see", "main", "", ""));
        fields[3].SetLinkFormat("<a href=\"{1}{0}\">{0}</a>");
        fields[3].SetLinkTarget("x:");
        Directory.CreateDirectory(Path.Combine(folder, "fields"));
        DictionaryFile file = DictionaryFile.Create(Path.Combine(folder, "fields", "fields.hzx"), info);
        file.AddStringKey("詞", new List<DataEntry> { new DataEntry(0, "one"), new DataEntry(1, "a"), new DataEntry(1, "b"), new DataEntry(2, "hidden"), new DataEntry(3, "字") });
        file.Save();
        file.Dispose();
        form.ExecuteCommand("S1755079231", Path.Combine(folder, "fields"));

        LookUp("詞");
        List<string> values = new List<string>();
        foreach (HtmlElement cell in Body.GetElementsByTagName("S1755063880"))
        {
            if (cell.GetAttribute("className") == "S1755063888")
                values.Add(cell.InnerHtml);
        }
        Assert.Equal(new[] { "(one)", "aS1755063941b", "<a href=\"x:字\">字</a>" }, values);
    }

    [Fact]
    public void AnEmptyQueryAndAWordWithoutEntriesShowTheMessage()
    {
        Assert.Equal("S1755085880", LookUp("  ").Trim());
        Assert.Equal("S1755085880", LookUp("無此").Trim());
        // Typing looks up after the timer, only when the text changed since the last lookup.
        Field<TextBox>("textBox1").Text = "字";
        Call("OnTimerTick", form, EventArgs.Empty);
        Assert.Contains("character entry", Body.InnerText);
    }

    [Fact]
    public void RankedSearchListsTheWordsBestFirstAndOpensOne()
    {
        Field<TabControl>("tabControl1").SelectedIndex = 1;
        Field<TextBox>("textBox5").Text = "漢字";
        Call("OnSearchClick", form, EventArgs.Empty);
        ResultListView results = Field<ResultListView>("resultListView");
        Assert.Equal(2, results.Items.Count);
        Assert.Equal("漢字", results.Items[0].Text);
        Assert.Equal("漢字學", results.Items[1].Text);
        results.Items[1].Selected = true;
        Call("OnResultActivate", results, EventArgs.Empty);
        Assert.Contains("study entry", Body.InnerText);
    }

    [Fact]
    public void ShowCharacterShowsTheCharacterPageWithItsEntries()
    {
        form.ShowCharacter('字', false);
        Pump();
        HtmlElement glyph = Body.Children[0];
        Assert.Equal("S1755086519", glyph.GetAttribute("className"));
        Assert.Equal("字", glyph.InnerText);
        Assert.Contains("23383", Body.InnerText);
        Assert.Contains("character entry", Body.InnerText);
        // A character link opens the same page, a reading link looks the reading up, a web link is left to the browser.
        LookUp("漢字");
        Call("OnNavigating", form, new WebBrowserNavigatingEventArgs(new Uri("char:字"), null));
        Assert.Equal("字", Body.Children[0].InnerText);
        Call("OnNavigating", form, new WebBrowserNavigatingEventArgs(new Uri("char:漢字"), null));
        Assert.Contains("word entry", Body.InnerText);
        WebBrowserNavigatingEventArgs web = new WebBrowserNavigatingEventArgs(new Uri("http://example.org/"), null);
        Call("OnNavigating", form, web);
        Assert.False(web.Cancel);
    }

    [Fact]
    public void TheDictionaryLinkOpensTheDictionaryPage()
    {
        Call("OnNavigating", form, new WebBrowserNavigatingEventArgs(new Uri("S1755086040S1755071063test", UriKind.Relative), null));
        Assert.Equal("test", Body.Children[0].InnerText);
        Assert.Contains("note", Body.InnerText);
    }

    [Fact]
    public void TheAboutItemShowsTheAboutPage()
    {
        Call("OnAboutClick", form, EventArgs.Empty);
        Assert.Contains("S1755064802", Body.InnerText);
    }

    [Fact]
    public void AFolderChosenInTheFolderMenuAddsItsNewDictionaries()
    {
        WriteDictionary(Path.Combine(folder, "dict", "more.hzx"), "more");
        Call("OnFolderMenuOpening", form, EventArgs.Empty);
        ContextMenuStrip menu = Field<ContextMenuStrip>("contextMenuStrip1");
        typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(menu, new object[] { new ToolStripItemClickedEventArgs(menu.Items.Cast<ToolStripItem>().Single(item => item.ToolTipText.StartsWith(Path.Combine(folder, "dict")))) });
        Assert.Equal(2, Field<BlockSource>("blockSource").GetContexts().GetLoadedCount());
    }

    [Fact]
    public void EachToolWindowOpensOnceLinkedToTheMainWindow()
    {
        string[] items = { "toolStripMenuItem3", "toolStripMenuItem4", "toolStripMenuItem5", "toolStripMenuItem6", "toolStripSplitButton3" };
        Type[] types = { typeof(MainForm2), typeof(AnnotatedCharacterBrowser), typeof(CharacterBrowserForm), typeof(CharacterBrowserForm), typeof(GlyphExportForm) };
        List<Form> open = Field<List<Form>>("openForms");
        for (int i = 0; i < items.Length; i++)
        {
            ToolStripItem item = Field<ToolStripItem>(items[i]);
            Call("OnToolWindowClick", item, EventArgs.Empty);
            Call("OnToolWindowClick", item, EventArgs.Empty);
            Assert.Equal(i + 1, open.Count);
            Assert.IsType(types[i], open[i]);
            Assert.True(open[i].Visible);
        }
        // A user close hides the window, and raises its closing event; the next click shows the same one.
        bool closing = false;
        open[0].FormClosing += delegate { closing = true; };
        open[0].Close();
        Pump();
        Assert.False(open[0].Visible);
        Assert.True(closing);
        Call("OnToolWindowClick", Field<ToolStripItem>(items[0]), EventArgs.Empty);
        Assert.True(open[0].Visible);
        Assert.Equal(items.Length, open.Count);
    }
}
