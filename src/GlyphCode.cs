using System;

public class GlyphCode
{
	public static GlyphCode FromValue(int value) { throw new NotImplementedException(); }
	public int ToValue() { throw new NotImplementedException(); }
}
