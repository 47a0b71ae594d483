/*
 * Gives SyllableBase three string tables and parses text into it: bodies hold the initials, tails
 * the finals and heads the tones. Bodies and tails each end in the placeholder string that the
 * base class stores for empty text. Parse splits an upper-cased name into a tone digit, the
 * longest initial that leaves a listed final, and that final. ToString joins the parts back,
 * dropping placeholder parts and adding the tone as a one-based number. CreateSyllable turns a
 * packed value into a syllable of this type.
 */
using System;

/// <summary>
/// A syllable of the six-tone system (GlyphSetTwo), the sibling of PinyinSyllable: 19 initials,
/// 56 finals (the last two are the syllabic initials m and ng) and six tones; finals that end in
/// one of the endings take their tone names from altHeads. The keys of its hidden strings are taken
/// from the unused range after PinyinSyllable's.
/// </summary>
public sealed class SymbolCatalog : SyllableBase
{
	/// <summary>
	/// Nineteen initials, then the placeholder at index 19, which is how an empty body is stored;
	/// Parse never tries that last entry as a prefix.
	/// </summary>
	public static string[] bodies = {
		StringResolver.ResolveString(1755055792),
		StringResolver.ResolveString(1755055796),
		StringResolver.ResolveString(1755055800),
		StringResolver.ResolveString(1755055804),
		StringResolver.ResolveString(1755055808),
		StringResolver.ResolveString(1755055812),
		StringResolver.ResolveString(1755055816),
		StringResolver.ResolveString(1755055820),
		StringResolver.ResolveString(1755055824),
		StringResolver.ResolveString(1755055828),
		StringResolver.ResolveString(1755055832),
		StringResolver.ResolveString(1755055836),
		StringResolver.ResolveString(1755055840),
		StringResolver.ResolveString(1755055844),
		StringResolver.ResolveString(1755055848),
		StringResolver.ResolveString(1755055852),
		StringResolver.ResolveString(1755055856),
		StringResolver.ResolveString(1755055860),
		StringResolver.ResolveString(1755055864),
		StringResolver.ResolveString(1755086401)
	};

	/// <summary>
	/// Fifty-four finals, then two strings shared with bodies entries 2 and 10, then the
	/// placeholder at index 56, which is how an empty final is stored.
	/// </summary>
	public static string[] tails = {
		StringResolver.ResolveString(1755055868),
		StringResolver.ResolveString(1755055872),
		StringResolver.ResolveString(1755055876),
		StringResolver.ResolveString(1755055880),
		StringResolver.ResolveString(1755055884),
		StringResolver.ResolveString(1755055888),
		StringResolver.ResolveString(1755055892),
		StringResolver.ResolveString(1755055896),
		StringResolver.ResolveString(1755055900),
		StringResolver.ResolveString(1755055904),
		StringResolver.ResolveString(1755055908),
		StringResolver.ResolveString(1755055912),
		StringResolver.ResolveString(1755055916),
		StringResolver.ResolveString(1755055920),
		StringResolver.ResolveString(1755055924),
		StringResolver.ResolveString(1755055928),
		StringResolver.ResolveString(1755055932),
		StringResolver.ResolveString(1755055936),
		StringResolver.ResolveString(1755055940),
		StringResolver.ResolveString(1755055944),
		StringResolver.ResolveString(1755055948),
		StringResolver.ResolveString(1755055952),
		StringResolver.ResolveString(1755055956),
		StringResolver.ResolveString(1755055960),
		StringResolver.ResolveString(1755055964),
		StringResolver.ResolveString(1755055968),
		StringResolver.ResolveString(1755055972),
		StringResolver.ResolveString(1755055976),
		StringResolver.ResolveString(1755055980),
		StringResolver.ResolveString(1755055984),
		StringResolver.ResolveString(1755055988),
		StringResolver.ResolveString(1755055992),
		StringResolver.ResolveString(1755055996),
		StringResolver.ResolveString(1755056000),
		StringResolver.ResolveString(1755056004),
		StringResolver.ResolveString(1755056008),
		StringResolver.ResolveString(1755056012),
		StringResolver.ResolveString(1755056016),
		StringResolver.ResolveString(1755056020),
		StringResolver.ResolveString(1755056024),
		StringResolver.ResolveString(1755056028),
		StringResolver.ResolveString(1755056032),
		StringResolver.ResolveString(1755056036),
		StringResolver.ResolveString(1755056040),
		StringResolver.ResolveString(1755056044),
		StringResolver.ResolveString(1755056048),
		StringResolver.ResolveString(1755056052),
		StringResolver.ResolveString(1755056056),
		StringResolver.ResolveString(1755056060),
		StringResolver.ResolveString(1755056064),
		StringResolver.ResolveString(1755056068),
		StringResolver.ResolveString(1755056072),
		StringResolver.ResolveString(1755056076),
		StringResolver.ResolveString(1755056080),
		StringResolver.ResolveString(1755055800),
		StringResolver.ResolveString(1755055832),
		StringResolver.ResolveString(1755086401)
	};

	/// <summary>
	/// Six tone strings, indexed 0 to 5 by the tone digit minus one.
	/// </summary>
	public static string[] heads = {
		StringResolver.ResolveString(1755055740),
		StringResolver.ResolveString(1755055744),
		StringResolver.ResolveString(1755055748),
		StringResolver.ResolveString(1755055752),
		StringResolver.ResolveString(1755055756),
		StringResolver.ResolveString(1755055760)
	};

	public static string[] altHeads = {
		StringResolver.ResolveString(1755055764),
		StringResolver.ResolveString(1755055768),
		StringResolver.ResolveString(1755055772),
		StringResolver.ResolveString(1755055776),
		StringResolver.ResolveString(1755055780),
		StringResolver.ResolveString(1755055784)
	};

	public static char[] endings = StringResolver.ResolveString(1755055788).ToCharArray();

	/// <summary>
	/// Reads a syllable with an optional trailing tone digit 1 to 6. The body is the longest initial
	/// that leaves a known final; without one the body is the placeholder and the whole text is the
	/// final. Text that gives no known final leaves the tail unset.
	/// </summary>
	public static SyllableBase Parse(string name)
	{
		var syllable = new SymbolCatalog();
		string value = name.ToUpperInvariant();
		// A trailing digit from 1 to 6 is taken as the tone: a name ending in 3 stores head index
		// 2 and loses the digit. Without such a digit the head stays at the unset value 15.
		if (value.Length > 0 && value[value.Length - 1] >= '1' && value[value.Length - 1] <= '6')
		{
			syllable.SetHeadIndex((byte)(value[value.Length - 1] - '1'));
			value = value.Substring(0, value.Length - 1);
		}
		int seek = 0;
		// An initial is kept only if it is longer than the best one so far and the rest of the
		// text is a listed final. So the longest valid split wins, and among initials of equal
		// length the earlier entry wins.
		for (int i = 0; i < bodies.Length - 1; i++)
		{
			if (bodies[i].Length > seek && value.StartsWith(bodies[i], StringComparison.Ordinal)
				&& Array.IndexOf(tails, value.Substring(bodies[i].Length)) != -1)
				seek = bodies[i].Length;
		}
		// When no initial fits, seek is 0: the empty body becomes the placeholder, and the whole
		// text is tried as a final; if that text is not listed, the tail is left at 63 and a line
		// is logged.
		syllable.SetBody(value.Substring(0, seek));
		syllable.SetTail(value.Substring(seek));
		return syllable;
	}

	public override SyllableBase CreateSyllable(int value) { return CreateFromValue<SymbolCatalog>(value); }

	public override string ToString()
	{
		// Placeholder parts are left out, and an unset body or tail already reads as empty text.
		// The tone is the head index plus one, so index 2 prints as 3 and the unset 15 prints as
		// 16.
		return (GetBody() != StringResolver.ResolveString(1755086401) ? GetBody() : string.Empty)
			+ (GetTail() != StringResolver.ResolveString(1755086401) ? GetTail() : string.Empty)
			+ (GetHeadIndex() + 1);
	}
	/// <summary>
	/// The base class reads these static tables, so every instance shares them.
	/// </summary>
	protected override string[] HeadTable { get { return heads; } }
	protected override string[] BodyTable { get { return bodies; } }
	protected override string[] TailTable { get { return tails; } }
}
