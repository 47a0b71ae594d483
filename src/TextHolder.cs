using System;

public class TextHolder
{
	public string GetText() { throw new NotImplementedException(); }
}
