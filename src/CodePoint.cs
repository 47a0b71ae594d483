using System;

public abstract class CodePoint
{
	private int codePoint;
	public int GetCode() { throw new NotImplementedException(); }
	public int GetValue() { throw new NotImplementedException(); }
	public int ToInt32() { throw new NotImplementedException(); }
	public int GetCodePoint() { return this.codePoint; }
	public void SetCodePoint(int value) { this.codePoint = value; }
}
