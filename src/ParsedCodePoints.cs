using System;

public struct ParsedCodePoints
{
	public static implicit operator int(ParsedCodePoints p) { throw new NotImplementedException(); }
	private readonly int[] codes;
	public ParsedCodePoints(int[] codes) { this.codes = codes; }
	public static implicit operator int[](ParsedCodePoints p) { return p.codes; }
	public int Length { get { return codes.Length; } }
	public int this[int i] { get { return codes[i]; } }
}
