using System;

public sealed class SymbolCatalog : SyllableBase
{
	public static string[] bodies;
	public static string[] tails;
	public static string[] heads;
	public static string[] altHeads;
	public static char[] endings;
	public static SyllableBase Parse(string name) { throw new NotImplementedException(); }
	public override SyllableBase CreateSyllable(int value) { return CreateFromValue<SymbolCatalog>(value); }
	protected override string[] HeadTable { get { return heads; } }
	protected override string[] BodyTable { get { return bodies; } }
	protected override string[] TailTable { get { return tails; } }
}
