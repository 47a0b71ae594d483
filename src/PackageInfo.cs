/*
 * Display title: the label, or the name when the label is empty.
 */
using System;

public sealed partial class PackageInfo
{
	public string GetTitle() { return string.IsNullOrEmpty(this.label_) ? this.name_ : this.label_; }
}
