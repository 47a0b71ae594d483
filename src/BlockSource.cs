/*
 * Holds the state all windows share (the dictionaries in a ContextCollection, the display
 * settings, the search settings, the options and a status object) and stores it in one XML
 * settings file. The constructor calls Read when that file exists. Otherwise it loads the
 * dictionaries of the default folder, if that folder exists, and then marks the status ready. Save
 * writes the same tree back: a workspace root holding options, display, search and dictionaries
 * elements. Read and Save use the same attribute names and pair their defaults one by one, so a
 * change to one side must be made on the other.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Dict;

/// <summary>
/// The workspace every window shares: the loaded dictionaries, the display and search settings and
/// the options, all read from one settings file when it is created and written back by Save.
/// </summary>
public sealed class BlockSource
{
	/// <summary>
	/// Kept so that Save writes back to the same file the constructor read.
	/// </summary>
	private readonly string settingsPath;
	private readonly ContextCollection contexts = new ContextCollection();
	private readonly GlyphSource displaySettings = new GlyphSource();
	private readonly SearchSettings searchOptions = new SearchSettings();
	private readonly ConfigurationSet options = new ConfigurationSet();
	private readonly SourceStatus status = new SourceStatus();

	/// <summary>
	/// Reads the settings file at settingsPath. Without one, the dictionaries of the default folder
	/// are loaded; files that fail to open are left out and collected in errors.
	/// </summary>
	public BlockSource(string settingsPath, IList<DataFormatException> errors)
	{
		this.settingsPath = settingsPath;
		// The status is set ready only after reading or folder loading has finished; if Read
		// throws, for example on malformed XML, the constructor fails before that point.
		if (File.Exists(settingsPath))
			this.Read(errors);
		else if (Directory.Exists(DictionaryFile.DefaultFolder))
			this.contexts.AddFolder(DictionaryFile.DefaultFolder, true, errors);
		this.status.SetReady(true);
	}

	public static string GetDefaultSettingsPath()
	{
		// Points to settings.xml in a HanziSearcher folder under the user's application data
		// folder; that folder may not exist yet, so Save creates it.
		return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "HanziSearcher"), "settings.xml");
	}

	public ContextCollection GetContexts() { return this.contexts; }
	public IEnumerable<AppContext> AllInfo() { return this.GetContexts(); }
	public GlyphSource GetSettings() { return this.GetDisplaySettings(); }
	public GlyphSource GetGlyphSource() { return this.GetDisplaySettings(); }
	public GlyphSource GetDisplaySettings() { return this.displaySettings; }
	internal ConfigurationSet GetOptions() { return this.options; }
	internal ConfigurationSet AppPrefs() { return this.GetOptions(); }
	public SearchSettings GetSearchOptions() { return this.searchOptions; }
	public SourceStatus GetStatus() { return this.status; }

	public IEnumerable<string> GetFolders()
	{
		// Lists the default folder first when it is set, then each dictionary's normalized folder
		// in load order, skipping a folder already in the list.
		List<string> folders = new List<string>();
		if (DictionaryFile.DefaultFolder != null)
			folders.Add(DictionaryFile.DefaultFolder);
		foreach (AppContext context in this.contexts)
		{
			string folder = LinkBuilder.NormalizeDirectory(Path.GetDirectoryName(context.GetFile().GetFilePath()));
			if (!folders.Contains(folder))
				folders.Add(folder);
		}
		return folders;
	}

	private void Read(IList<DataFormatException> errors)
	{
		XmlDocument document = new XmlDocument();
		// A null resolver keeps Load from fetching any external entities or DTDs the file refers
		// to.
		document.XmlResolver = null;
		document.Load(this.settingsPath);
		XmlElement root = document.DocumentElement;

		// Every section is optional; when an element is missing, that part of the state keeps its
		// constructed values.
		XmlElement element = root["options"];
		if (element != null)
			((IXmlSerializable)this.options).ReadXml(new XmlNodeReader(element));

		GlyphSource display = this.displaySettings;
		element = root["display"];
		if (element != null)
		{
			// These defaults pair with the ones Save passes for the same names: fontSize 100,
			// sortMode 0, hidePinyin false.
			display.SetFontSize(XmlValueIO.Read(element, "fontSize", 100));
			display.SetSortMode((SortMode)XmlValueIO.Read(element, "sortMode", 0));
			display.SetFontName(XmlValueIO.Read(element, "fontName", (string)null));
			// backColor falls back to "Transparent", a named color that ColorTranslator.FromHtml
			// accepts; Save always writes this attribute through ToHtml.
			display.SetBackColor(ColorTranslator.FromHtml(XmlValueIO.Read(element, "backColor", "Transparent")));
			display.SetHidePinyin(XmlValueIO.Read(element, "hidePinyin", false));
			foreach (XmlElement item in element.GetElementsByTagName("style"))
			{
				// A block the display has no style for is skipped, so an unknown block number in
				// the file does not stop the load.
				TextStyle2 style = display.GetBlockStyle((UnihanBlock)XmlValueIO.Read(item, "block", 0));
				if (style == null)
					continue;
				style.SetFontName(XmlValueIO.Read(item, "font", string.Empty));
				style.SetColor(ColorTranslator.FromHtml(XmlValueIO.Read(item, "color", "WindowText")));
			}
		}

		element = root["search"];
		if (element != null)
		{
			SearchSettings search = this.searchOptions;
			search.SetHistoryUseDictionaries(XmlValueIO.Read(element, "historyUseDictionaries", false));
			search.SetHistoryExactMatch(XmlValueIO.Read(element, "historyExactMatch", false));
			ConversionOptions conversion = search.GetConversionOptions();
			conversion.SetRemoveZhuyin(XmlValueIO.Read(element, "removeZhuyin", false));
			conversion.SetTradChinese(XmlValueIO.Read(element, "tradChinese", false));
			conversion.SetCanonChinese(XmlValueIO.Read(element, "canonChinese", false));
			conversion.SetRemoveBujian(XmlValueIO.Read(element, "removeBujian", false));
			conversion.SetSVTone(XmlValueIO.Read(element, "svTone", false));
			conversion.SetSimplified(XmlValueIO.Read(element, "simplified", false));
			search.GetQuickSearchOptions().SetAutoExpand(XmlValueIO.Read(element, "autoExpand", false));
			search.GetQuickSearchOptions().SetAutoClear(XmlValueIO.Read(element, "autoClear", false));
		}

		// Dictionaries come last; when the element is absent, Read returns early and no
		// dictionaries are loaded.
		element = root["dictionaries"];
		if (element == null)
			return;
		foreach (XmlElement item in element.GetElementsByTagName("dictionary"))
		{
			string path = XmlValueIO.Read(item, "path");
			// A file that fails to load is added to errors and its flags are skipped; an
			// IOException is wrapped with the path, so callers get one exception type.
			try
			{
				this.contexts.AddFile(path);
			}
			catch (DataFormatException ex)
			{
				errors.Add(ex);
				continue;
			}
			catch (IOException ex)
			{
				errors.Add(new DataFormatException(ex.Message, path));
				continue;
			}
			// The context that AddFile just added is read back as the last item of the collection,
			// and the flags are applied to it.
			AppContext context = this.contexts[this.contexts.Count - 1];
			context.SetEnabled(XmlValueIO.Read(item, "enabled", true));
			context.SetUseExtraIndex(XmlValueIO.Read(item, "extraIndex", false));
			context.SetAutoIndex(XmlValueIO.Read(item, "autoIndex", false));
		}
	}

	public void Save()
	{
		// Creates the settings folder first, because on a first run it may not exist and
		// XmlWriter.Create would then fail.
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(this.settingsPath)));
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Indent = true;
		// Disposing the writer at the end of the using block flushes and closes the file.
		using (XmlWriter writer = XmlWriter.Create(this.settingsPath, settings))
		{
			writer.WriteStartElement("workspace");

			writer.WriteStartElement("options");
			((IXmlSerializable)this.options).WriteXml(writer);
			writer.WriteEndElement();

			GlyphSource display = this.displaySettings;
			writer.WriteStartElement("display");
			XmlValueIO.WriteValue(writer, "fontSize", display.GetFontSize(), 100);
			XmlValueIO.WriteValue(writer, "sortMode", (int)display.GetSortMode(), 0);
			// A null font name is left out, and Read then passes null back as its default.
			if (display.GetFontName() != null)
				writer.WriteAttributeString("fontName", display.GetFontName());
			writer.WriteAttributeString("backColor", ColorTranslator.ToHtml(display.GetBackColor()));
			XmlValueIO.WriteValue(writer, "hidePinyin", display.GetHidePinyin(), false);
			// Writes one style element per style, keyed by the block as an integer, which Read
			// casts back to UnihanBlock.
			foreach (TextStyle2 style in display.GetStyles())
			{
				writer.WriteStartElement("style");
				writer.WriteAttributeString("block", ((int)style.GetUnihanBlock()).ToString());
				writer.WriteAttributeString("font", style.GetFontName());
				writer.WriteAttributeString("color", ColorTranslator.ToHtml(style.GetColor()));
				writer.WriteEndElement();
			}
			writer.WriteEndElement();

			SearchSettings search = this.searchOptions;
			ConversionOptions conversion = search.GetConversionOptions();
			writer.WriteStartElement("search");
			XmlValueIO.WriteValue(writer, "historyUseDictionaries", search.HistoryUseDictionaries(), false);
			XmlValueIO.WriteValue(writer, "historyExactMatch", search.HistoryExactMatch(), false);
			XmlValueIO.WriteValue(writer, "removeZhuyin", conversion.RemoveZhuyin(), false);
			XmlValueIO.WriteValue(writer, "tradChinese", conversion.TradChinese(), false);
			XmlValueIO.WriteValue(writer, "canonChinese", conversion.CanonChinese(), false);
			XmlValueIO.WriteValue(writer, "removeBujian", conversion.RemoveBujian(), false);
			XmlValueIO.WriteValue(writer, "svTone", conversion.SVTone(), false);
			XmlValueIO.WriteValue(writer, "simplified", conversion.Simplified(), false);
			XmlValueIO.WriteValue(writer, "autoExpand", search.GetQuickSearchOptions().AutoExpand(), false);
			XmlValueIO.WriteValue(writer, "autoClear", search.GetQuickSearchOptions().AutoClear(), false);
			writer.WriteEndElement();

			writer.WriteStartElement("dictionaries");
			// Dictionaries are written in collection order, and Read replays them through AddFile,
			// so their order survives a save and load.
			foreach (AppContext context in this.contexts)
			{
				writer.WriteStartElement("dictionary");
				writer.WriteAttributeString("path", context.GetFile().GetFilePath());
				XmlValueIO.WriteValue(writer, "enabled", context.IsEnabled(), true);
				XmlValueIO.WriteValue(writer, "extraIndex", context.UseExtraIndex(), false);
				XmlValueIO.WriteValue(writer, "autoIndex", context.GetAutoIndex(), false);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();

			writer.WriteEndElement();
		}
	}
}
