using System;

public sealed partial class PackageInfo
{
	public string GetTitle() { throw new NotImplementedException(); }
}
