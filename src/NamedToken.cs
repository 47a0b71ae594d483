using System;

/// <summary>
/// A searched text with the options it is searched with.
/// </summary>
public class NamedToken
{
	private string text;
	private SearchOptions options;

	public NamedToken(string text, SearchOptions options)
	{
		this.text = text;
		this.options = options;
	}

	public string GetText() { return this.text; }

	/// <summary>
	/// Spellings with variant characters are searched when either variant option is on.
	/// </summary>
	public bool HasSpans() { return this.options.GetUseVariants() || this.options.GetUseSemanticVariants(); }

	/// <summary>
	/// A fresh array on every call, since callers sort it in place.
	/// </summary>
	public int[] GetCodePoints() { return CodePointParser.ToUTF32Array(this.text); }

	public SearchOptions GetOptions() { return this.options; }
}
