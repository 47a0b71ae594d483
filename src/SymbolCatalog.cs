using System;

public sealed class SymbolCatalog : SyllableBase
{
	public static string[] bodies;
	public static string[] tails;
	public static string[] heads;
	public static string[] altHeads;
	public static char[] endings;
	public static SyllableBase Parse(string name) { throw new NotImplementedException(); }
	public override SyllableBase CreateSyllable(int value) { throw new NotImplementedException(); }
	protected override string[] HeadTable { get { throw new NotImplementedException(); } }
	protected override string[] BodyTable { get { throw new NotImplementedException(); } }
	protected override string[] TailTable { get { throw new NotImplementedException(); } }
}
