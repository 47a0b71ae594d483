using System;

/// <summary>
/// A radical-stroke code: the Kangxi radical number in the high byte, the residual stroke count in
/// the low one.
/// </summary>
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

	public override string ToString() { return (value >> 8) + "." + (value & 0xFF); }
}
