using System;

public class GlyphCode
{
	private int value;

	public static GlyphCode FromValue(int value)
	{
		GlyphCode code = new GlyphCode();
		code.value = value;
		return code;
	}

	public int ToValue() { return value; }

	public override string ToString() { return value.ToString("X4"); }
}
