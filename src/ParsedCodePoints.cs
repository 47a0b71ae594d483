using System;

public struct ParsedCodePoints
{
	public static implicit operator int(ParsedCodePoints p) { throw new NotImplementedException(); }
	public static implicit operator int[](ParsedCodePoints p) { throw new NotImplementedException(); }
	public int Length { get { throw new NotImplementedException(); } }
	public int this[int i] { get { throw new NotImplementedException(); } }
}
