/*
 * Holds two history flags and the conversion and quick-search option objects, each made once when
 * the settings are created.
 */
using System;

public class SearchSettings
{
	private bool historyUseDictionaries;
	private bool historyExactMatch;
	/// <summary>
	/// No setters exist, so callers change the options through the instances the getters return,
	/// and those changes persist.
	/// </summary>
	private ConversionOptions conversionOptions = new ConversionOptions();
	private QuickSearchOptions quickSearchOptions = new QuickSearchOptions();
	public bool HistoryUseDictionaries() { return this.historyUseDictionaries; }
	public void SetHistoryUseDictionaries(bool v) { this.historyUseDictionaries = v; }
	public bool HistoryExactMatch() { return this.historyExactMatch; }
	public void SetHistoryExactMatch(bool v) { this.historyExactMatch = v; }
	public ConversionOptions GetConversionOptions() { return this.conversionOptions; }
	public QuickSearchOptions GetQuickSearchOptions() { return this.quickSearchOptions; }
}
