/*
 * Drives the main window. On load it opens the block source with its saved options, wires up a
 * lookup service and the result list columns, and loads a blank page into the browser. Typing
 * restarts a half-second timer whose tick renders entries for the query, while the lookup button
 * renders at once. Searches build a NamedToken from the check boxes and number boxes, then rank
 * scored words from every enabled context. Clicks on in-page links are intercepted to show a
 * character, entries or dictionary details, menu commands open tool windows or add dictionary
 * folders, and the block source is saved when the form closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

public partial class MainForm
{
	private RenderOptions defaultSettings = new RenderOptions();

	private void OnFormLoad(object sender, EventArgs e)
	{
		// Load errors are collected instead of thrown. Only the first one is shown, and loading
		// carries on with whatever was read.
		List<DataFormatException> errors = new List<DataFormatException>();
		this.blockSource = new BlockSource(BlockSource.GetDefaultSettingsPath(), errors);
		if (errors.Count > 0)
			UiHelper.ShowError(errors[0].Message);
		lookupService = new TokenResolver(this.blockSource);
		// Registers the same lookup service that the entry pages use as the resource protocol's
		// package source.
		ResourceProtocol.SetPackageSource(lookupService);
		SearchOptions options = this.blockSource.GetOptions().ExtendedOptions.GetSettings();
		this.checkBox1.Checked = options.GetMatchStart();
		this.checkBox2.Checked = options.GetMatchEnd();
		this.checkBox3.Checked = options.GetUseVariants();
		this.checkBox4.Checked = options.GetUseSemanticVariants();
		this.numericUpDown1.Value = options.GetMinLength();
		this.numericUpDown2.Value = options.GetMaxLength();
		// Each Binding gives a result column its getter: the first column shows the word key, the
		// second the score value.
		new Binding<KeyValuePair<string, Score>>(this.listColumn1).SetGetter(GetWord);
		new Binding<KeyValuePair<string, Score>>(this.listColumn2).SetGetter(GetScore);
		this.timer.Interval = 500;
		this.timer.Tick += new EventHandler(this.OnTimerTick);
		// Loads an empty page so that webBrowser1.Document has a page for ShowEntries and
		// ShowCharacter to write into.
		this.webBrowser1.Navigate("about:blank");
	}

	private void OnFormClosed(object sender, FormClosedEventArgs e)
	{
		this.blockSource.Save();
	}

	private void OnQueryChanged(object sender, EventArgs e)
	{
		// Stopping and then starting restarts the interval, so the lookup runs only 500 ms after
		// the last change.
		this.timer.Stop();
		this.timer.Start();
	}

	private void OnTimerTick(object sender, EventArgs e)
	{
		this.timer.Stop();
		// Compares against the untrimmed text last shown, so a tick with no change does nothing.
		if (this.textBox1.Text != this.currentText)
			ShowEntries(this.textBox1.Text);
	}

	private void OnLookupClick(object sender, EventArgs e)
	{
		// Cancels any pending tick, and the lookup runs at once.
		this.timer.Stop();
		ShowEntries(this.textBox1.Text);
	}

	private void ShowEntries(string text)
	{
		// Stores the raw text before trimming, because that is the value OnTimerTick compares
		// against.
		this.currentText = text;
		text = text.Trim();
		HtmlDocument document = this.webBrowser1.Document;
		HtmlPageBuilder.ClearPage(document, this.blockSource.GetDisplaySettings());
		EntryList entries = null;
		if (text.Length > 0)
		{
			// A single code point, such as one character written as a surrogate pair, is looked up
			// as that character. Anything else is looked up as a word through a NamedToken built
			// from the current search options.
			if (CodePointParser.IsSingleCodePoint(text))
				entries = new CodePointMapping(char.ConvertToUtf32(text, 0), lookupService);
			else
				entries = new NamedMapping(new NamedToken(text, GetSearchOptions()), lookupService);
		}
		// An empty query, or a lookup with no items, shows a fixed message instead of a list.
		if (entries == null || entries.Items.Count == 0)
		{
			HtmlPageBuilder.AppendText(document, StringResolver.ResolveString(1755085880));
			return;
		}
		HtmlPageBuilder.RenderEntryList(document, entries);
	}

	private SearchOptions GetSearchOptions()
	{
		// Copies the controls' states into the options object taken from the block source and
		// returns that object.
		SearchOptions options = this.blockSource.GetOptions().ExtendedOptions.GetSettings();
		options.SetMatchStart(this.checkBox1.Checked);
		options.SetMatchEnd(this.checkBox2.Checked);
		options.SetUseVariants(this.checkBox3.Checked);
		options.SetUseSemanticVariants(this.checkBox4.Checked);
		// The lengths are stored as bytes.
		options.SetMinLength((byte)this.numericUpDown1.Value);
		options.SetMaxLength((byte)this.numericUpDown2.Value);
		return options;
	}

	private void OnSearchClick(object sender, EventArgs e)
	{
		NamedToken token = new NamedToken(this.textBox5.Text.Trim(), GetSearchOptions());
		Dictionary<string, Score> scores = new Dictionary<string, Score>();
		foreach (AppContext context in this.blockSource.GetContexts())
		{
			// Disabled contexts are skipped. Each enabled file adds its scores for the token into
			// one shared dictionary keyed by word.
			if (context.IsEnabled())
				context.GetFile().AddStringIndex(token, scores);
		}
		List<KeyValuePair<string, Score>> ranked = new List<KeyValuePair<string, Score>>(scores);
		// Sorts by score in descending order by swapping the operands, so scores 3 and 7 put 7
		// first.
		ranked.Sort(delegate(KeyValuePair<string, Score> a, KeyValuePair<string, Score> b) { return b.Value.GetValue().CompareTo(a.Value.GetValue()); });
		this.resultListView.SetObjects(ranked);
	}

	private static object GetWord(KeyValuePair<string, Score> row)
	{
		return row.Key;
	}

	private static object GetScore(KeyValuePair<string, Score> row)
	{
		return row.Value.GetValue();
	}

	private void OnResultActivate(object sender, EventArgs e)
	{
		// Only the first selected row is shown, because the loop returns after it.
		foreach (KeyValuePair<string, Score> row in this.resultListView.GetSelectedObjects())
		{
			ShowEntries(row.Key);
			return;
		}
	}

	public void ShowCharacter(int codePoint, bool flag)
	{
		HtmlDocument document = this.webBrowser1.Document;
		GlyphSource style = this.blockSource.GetDisplaySettings();
		HtmlPageBuilder.ClearPage(document, style);
		// Renders the glyph block first, then the character's entries, into the cleared page.
		HtmlPageBuilder.RenderGlyph(document, codePoint, ResourceData.GetEntry(codePoint), style);
		HtmlPageBuilder.RenderEntryList(document, new CodePointMapping(codePoint, lookupService));
		// Restores a minimized window before activating it, so the result is visible when the call
		// comes from another window.
		if (this.WindowState == FormWindowState.Minimized)
			this.WindowState = FormWindowState.Normal;
		this.Activate();
	}

	private void OnNavigating(object sender, WebBrowserNavigatingEventArgs e)
	{
		// The URL is unescaped first so that names and characters are compared as plain text.
		string url = Uri.UnescapeDataString(e.Url.OriginalString);
		string dictionary = StringResolver.ResolveString(1755086040) + StringResolver.ResolveString(1755071063);
		// For a dictionary link, a name without the resolved marker string cancels navigation and
		// shows that dictionary's details if it is found. A name with the marker is left to
		// navigate.
		if (url.StartsWith(dictionary, StringComparison.OrdinalIgnoreCase))
		{
			string name = url.Substring(dictionary.Length);
			if (name.IndexOf(StringResolver.ResolveString(1755084316), StringComparison.Ordinal) < 0)
			{
				e.Cancel = true;
				AppContext context = lookupService.GetHanziGroup(name);
				if (context != null)
					HtmlPageBuilder.RenderDictionaryDetails(this.webBrowser1.Document, context);
			}
			return;
		}
		int index = url.LastIndexOf(':');
		// Blank pages, fragment links, URLs with no colon, and URLs with a slash after the last
		// colon all navigate normally.
		if (url == "about:blank" || url.IndexOf('#') >= 0 || index < 0 || url.IndexOf('/', index) >= 0)
			return;
		e.Cancel = true;
		// The text after the last colon is treated as a query: one code point shows that
		// character, and anything else shows entries.
		string text = url.Substring(index + 1);
		if (CodePointParser.IsSingleCodePoint(text))
			ShowCharacter(char.ConvertToUtf32(text, 0), false);
		else
			ShowEntries(text);
	}

	private void OnOptionsClick(object sender, EventArgs e)
	{
		// The third argument tells the dialog whether it was opened from toolStripMenuItem2.
		using (MainForm3 dialog = new MainForm3(this, this.blockSource, sender == this.toolStripMenuItem2))
		{
			dialog.ShowDialog(this);
		}
		// Once the dialog closes, every open tool window is invalidated so it can redraw with the
		// changed settings.
		foreach (Form form in this.openForms)
			form.Invalidate();
	}

	private void OnToolWindowClick(object sender, EventArgs e)
	{
		// Tool windows are found by the menu item stored in their Tag, so each item opens one
		// window that later clicks reuse. A sender matching none of the listed items opens a
		// GlyphExportForm.
		Form form = this.openForms.Find(delegate(Form f) { return f.Tag == sender; });
		if (form == null)
		{
			HideOnCloseForm window;
			if (sender == this.toolStripMenuItem3)
				window = new MainForm2();
			else if (sender == this.toolStripMenuItem4)
				window = new AnnotatedCharacterBrowser();
			else if (sender == this.toolStripMenuItem5)
				window = new CharacterBrowserForm(new GlyphSetOne());
			else if (sender == this.toolStripMenuItem6)
				window = new CharacterBrowserForm(new GlyphSetTwo());
			else
				window = new GlyphExportForm();
			// The workspace, linked form and Tag are set before the window is first shown.
			window.SetWorkspace(this.blockSource);
			window.SetLinkedForm(this);
			window.Tag = sender;
			this.openForms.Add(window);
			form = window;
		}
		form.Show();
		form.Activate();
	}

	private void OnAboutClick(object sender, EventArgs e)
	{
		HtmlPageBuilder.BuildAboutPage(this.webBrowser1.Document);
	}

	private void OnFolderButtonClick(object sender, EventArgs e)
	{
		// The argument is null here because this command asks the user for a folder itself.
		ExecuteCommand(StringResolver.ResolveString(1755081476), null);
	}

	private void OnFolderMenuOpening(object sender, EventArgs e)
	{
		this.contextMenuStrip1.Items.Clear();
		// The menu is rebuilt from the current folder list each time it opens.
		FillFolderMenu(this.contextMenuStrip1.Items, this.blockSource.GetFolders());
	}

	private void OnFolderMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
	{
		// The clicked item's tooltip holds the full folder path that FillFolderMenu stored there.
		ExecuteCommand(StringResolver.ResolveString(1755079231), e.ClickedItem.ToolTipText);
	}

	public void ExecuteCommand(string command, string argument)
	{
		// Three resolved command strings are handled: one builds from a manifest, one asks for a
		// folder first, and one uses the given argument as the folder. Any other command does
		// nothing.
		if (command == StringResolver.ResolveString(1755081650)) { BuildFromManifest(); return; }
		if (command == StringResolver.ResolveString(1755081476))
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				argument = dialog.SelectedPath;
			}
		}
		else if (command != StringResolver.ResolveString(1755079231))
		{
			return;
		}
		List<DataFormatException> errors = new List<DataFormatException>();
		// Adds the folder with the flag set to true. Errors are collected, and only the first one
		// is shown.
		this.blockSource.GetContexts().AddFolder(argument, true, errors);
		if (errors.Count > 0)
			UiHelper.ShowError(errors[0].Message);
	}

	public static void FillFolderMenu(ToolStripItemCollection items, IEnumerable<string> folders)
	{
		foreach (string folder in folders)
		{
			// Trailing separators are trimmed so that the item text is the last folder name; a
			// path ending in Dicts and a separator shows Dicts.
			ToolStripMenuItem item = new ToolStripMenuItem(Path.GetFileName(folder.TrimEnd(Path.DirectorySeparatorChar)));
			item.ToolTipText = folder;
			items.Add(item);
		}
	}

	public RenderOptions GetDefaultSettings()
	{
		return defaultSettings;
	}
}
