using System;

public class AppSettings
{
	private int queryForm;
	private int touchForm;
	private bool deepExpand;
	public int QueryForm() { return this.queryForm; }
	public void SetQueryForm(int v) { this.queryForm = v; }
	public int TouchForm() { return this.touchForm; }
	public void SetTouchForm(int v) { this.touchForm = v; }
	public bool SimpleExpand() { throw new NotImplementedException(); }
	public bool StrokeVariants() { throw new NotImplementedException(); }
	public bool ShapeReplacements() { throw new NotImplementedException(); }
	public bool DeepExpand() { return this.deepExpand; }
	public void SetDeepExpand(bool v) { this.deepExpand = v; }
}
