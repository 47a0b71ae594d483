using System;

public class NamedToken
{
	public string GetText() { throw new NotImplementedException(); }
	public string cul() { throw new NotImplementedException(); }
	public bool HasSpans() { throw new NotImplementedException(); }
	public int[] GetCodePoints() { throw new NotImplementedException(); }
	public SearchOptions GetOptions() { throw new NotImplementedException(); }
}
