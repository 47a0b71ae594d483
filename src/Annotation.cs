using System.Text.RegularExpressions;

/// <summary>A line filter of a manifest: every match of the pattern is replaced.</summary>
public class Annotation
{
	private Regex pattern;
	private string replacement;

	public Annotation(string pattern, string replacement)
	{
		this.pattern = new Regex(pattern, RegexOptions.CultureInvariant);
		this.replacement = replacement ?? string.Empty;
	}

	public string Apply(string line)
	{
		return pattern.Replace(line, replacement);
	}
}
