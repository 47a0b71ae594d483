using System;

/// <summary>
/// The code points of a text; read as one int it is the first code point, or 0 for empty text.
/// </summary>
public struct ParsedCodePoints
{
	private int[] codes;

	public ParsedCodePoints(int[] codes)
	{
		this.codes = codes;
	}

	public static implicit operator int(ParsedCodePoints p) { return p.codes.Length > 0 ? p.codes[0] : 0; }
	public static implicit operator int[](ParsedCodePoints p) { return p.codes; }
	public int Length { get { return this.codes.Length; } }
	public int this[int i] { get { return this.codes[i]; } }
}
