using System;

public class SearchSettings
{
	private bool historyUseDictionaries;
	private bool historyExactMatch;
	public bool HistoryUseDictionaries() { return this.historyUseDictionaries; }
	public void SetHistoryUseDictionaries(bool v) { this.historyUseDictionaries = v; }
	public bool HistoryExactMatch() { return this.historyExactMatch; }
	public void SetHistoryExactMatch(bool v) { this.historyExactMatch = v; }
	public ConversionOptions GetConversionOptions() { throw new NotImplementedException(); }
	public QuickSearchOptions GetQuickSearchOptions() { throw new NotImplementedException(); }
}
