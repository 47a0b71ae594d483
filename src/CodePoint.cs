/// <summary>
/// Base for items that carry one code point; all four getters return the same stored value.
/// </summary>
public abstract class CodePoint
{
	protected int codePoint;

	public int GetCode() { return this.codePoint; }

	public int GetCodePoint() { return this.codePoint; }

	public int GetValue() { return this.codePoint; }

	public int ToInt32() { return this.codePoint; }

	protected void SetCodePoint(int value) { this.codePoint = value; }
}
