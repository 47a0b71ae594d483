/*
 * Holds a rule's position and pattern next to the kind and annotations kept by the base class; all
 * three are set once, in the constructor.
 */
using System.Collections.Generic;

/// <summary>A rule with a position and a pattern.</summary>
internal sealed class PatternRule : RuleBase
{
	private int position;
	private string pattern;
	private string[] patterns;

	internal PatternRule(int position, int kind, string pattern, IEnumerable<Annotation> annotations)
		: base(kind, annotations)
	{
		SetPosition(position);
		SetPattern(pattern);
		// Patterns stays null for a null or empty pattern; otherwise it is a one-element array.
		if (!string.IsNullOrEmpty(pattern))
		{
			SetPatterns(new string[] { pattern });
		}
	}

	public int Position()
	{
		return position;
	}

	private void SetPosition(int value)
	{
		position = value;
	}

	public string Pattern()
	{
		return pattern;
	}

	private void SetPattern(string value)
	{
		pattern = value;
	}

	internal string[] Patterns()
	{
		return patterns;
	}

	private void SetPatterns(string[] value)
	{
		patterns = value;
	}
}
