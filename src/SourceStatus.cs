using System;

public class SourceStatus
{
	public bool IsReady() { throw new NotImplementedException(); }
}
