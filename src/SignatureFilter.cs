using System;
using System.Collections.Generic;

/// <summary>A search location filter that describes its value as a sequence of parsed components.</summary>
internal sealed class SignatureFilter : DictionarySearchLocationFilter
{
	private static Converter<string, string> _idsConverter;

	public SignatureFilter()
	{
	}

	/// <summary>Gets the short name of this filter.</summary>
	/// <value>A <see cref="T:System.String"/> value.</value>
	public override string ShortName
	{
		get
		{
			return StringResolver.ResolveString(1755080066);
		}
	}

	/// <summary>
	/// 	<para>Gets a value indicating whether this filter depends on step 1.</para>
	/// </summary>
	/// <value>
	/// 	<c>true</c> if step 1 is needed; otherwise, <c>false</c>.
	/// </value>
	public override bool RequiresStep1
	{
		get
		{
			return false;
		}
	}

	/// <summary>Generates a description of the filter.</summary>
	/// <param name="filterValue">The value of this filter.</param>
	/// <param name="literalSearchText">The literal search text.</param>
	/// <returns>A <see cref="T:System.String"/> value.</returns>
	public override string ComposeFilter(string filterValue, string literalSearchText)
	{
		// The filter value argument is not read; the description is built only from the literal
		// search text.
		List<string> components = ParseIdsValue(literalSearchText);

		try
		{
			// The converter delegate is cached in a static field so it is created once and reused
			// by every call.
			List<string> converted = components.ConvertAll(_idsConverter ?? (_idsConverter = ConvertIdsOperator));
			converted.Add(StringResolver.ResolveString(1755067907) + literalSearchText + StringResolver.ResolveString(1755064017));
			return string.Join(StringResolver.ResolveString(1755085429), converted.ToArray());
		}
		catch (ArgumentException ex)
		{
			// A component that fails to parse turns the whole description into the raw text
			// followed by the parse error message.
			return literalSearchText + ex.Message;
		}
	}

	/// <summary>
	/// Upper-cases the value and splits it on the search separators. A token with a colon adds
	/// every comma-separated part after it, a token with a parenthesis adds the text before it, and
	/// any other token is added only if not already present.
	/// </summary>
	private static List<string> ParseIdsValue(string value)
	{
		string[] vals = value.ToUpperInvariant().Split(GetSearchSplitChars());
		List<string> components = new List<string>();
		foreach (string v in vals)
		{
			int cIndex;
			if ((cIndex = v.IndexOf(':')) != -1)
				components.AddRange(v.Substring(cIndex + 1).Split(','));
			else if ((cIndex = v.IndexOf('(')) != -1)
				components.Add(v.Substring(0, cIndex));
			else if (!components.Contains(v))
				components.Add(v);
		}
		return components;
	}

	/// <summary>Converts a single component of the filter value.</summary>
	/// <param name="idsNode">A component.</param>
	/// <returns>A <see cref="T:System.String"/> value describing the given component.</returns>
	private static string ConvertIdsOperator(string idsNode)
	{
		int index = idsNode.IndexOf('(');
		// Anything from the first parenthesis on is cut off before parsing, so "AB(x)" is parsed
		// as "AB".
		PinyinSyllable chr = PinyinSyllable.Parse(index == -1
			? idsNode : idsNode.Substring(0, index));
		return chr.ToString();
	}
}
