/*
 * Holds search settings as getters. The two form numbers and deep expansion start at zero or false
 * and have setters. Simple expansion, stroke variants and shape replacements start true and have
 * none.
 */
using System;

public class AppSettings
{
	private int queryForm;
	private int touchForm;
	private bool deepExpand;
	private bool simpleExpand = true;
	private bool strokeVariants = true;
	private bool shapeReplacements = true;
	public int QueryForm() { return this.queryForm; }
	public void SetQueryForm(int v) { this.queryForm = v; }
	public int TouchForm() { return this.touchForm; }
	public void SetTouchForm(int v) { this.touchForm = v; }
	public bool SimpleExpand() { return this.simpleExpand; }
	public bool StrokeVariants() { return this.strokeVariants; }
	public bool ShapeReplacements() { return this.shapeReplacements; }
	public bool DeepExpand() { return this.deepExpand; }
	public void SetDeepExpand(bool v) { this.deepExpand = v; }
}
