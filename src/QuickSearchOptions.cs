/*
 * Holds two quick-search flags, auto-expand and auto-clear, each behind a getter and setter; both
 * start false.
 */
using System;

public class QuickSearchOptions
{
	private bool autoExpand;
	private bool autoClear;
	public bool AutoExpand() { return this.autoExpand; }
	public void SetAutoExpand(bool v) { this.autoExpand = v; }
	public bool AutoClear() { return this.autoClear; }
	public void SetAutoClear(bool v) { this.autoClear = v; }
}
