/*
 * Parses a pinyin syllable, written either with tone marks or with a trailing tone digit, into a
 * body, a tail and a head index. It writes the syllable back either in digit form through ToString
 * or in marked form through Normalize. The head index acts as the tone: digits 1 to 5 give 0 to 4,
 * and 4 is the case written with no digit and no mark. The static tables reach SyllableBase
 * through the three overrides, and equality compares the body, tail and head indices.
 */
using System;

sealed class PinyinSyllable : SyllableBase, System.IEquatable<PinyinSyllable> {

    public PinyinSyllable() {}

    /// <summary>
    /// Five entries; ToString treats the last index, 4, as the head index written without a digit.
    /// </summary>
    public static string[] heads = {
        StringResolver.ResolveString(1755057080),
        StringResolver.ResolveString(1755057079),
        StringResolver.ResolveString(1755057026),
        StringResolver.ResolveString(1755057049),
        StringResolver.ResolveString(1755057044)
    };

    public static string[] prefixes = {
        StringResolver.ResolveString(1755055203),
        StringResolver.ResolveString(1755055224),
        StringResolver.ResolveString(1755055217),
        StringResolver.ResolveString(1755057059)
    };

    /// <summary>
    /// The last entry has the same id as the last tail, and ToString and Normalize print that
    /// string as empty; the first three entries share their ids with the first three prefixes.
    /// </summary>
    public static string[] bodies = {
        StringResolver.ResolveString(1755055182),
        StringResolver.ResolveString(1755055174),
        StringResolver.ResolveString(1755055198),
        StringResolver.ResolveString(1755055190),
        StringResolver.ResolveString(1755055150),
        StringResolver.ResolveString(1755055142),
        StringResolver.ResolveString(1755057067),
        StringResolver.ResolveString(1755055166),
        StringResolver.ResolveString(1755055158),
        StringResolver.ResolveString(1755055118),
        StringResolver.ResolveString(1755055110),
        StringResolver.ResolveString(1755055134),
        StringResolver.ResolveString(1755055126),
        StringResolver.ResolveString(1755055342),
        StringResolver.ResolveString(1755055334),
        StringResolver.ResolveString(1755055358),
        StringResolver.ResolveString(1755055350),
        StringResolver.ResolveString(1755055310),
        StringResolver.ResolveString(1755055302),
        StringResolver.ResolveString(1755055326),
        StringResolver.ResolveString(1755055203),
        StringResolver.ResolveString(1755055224),
        StringResolver.ResolveString(1755055217),
        StringResolver.ResolveString(1755086401)
    };

    /// <summary>
    /// Ends with the same string as bodies, and also contains the last prefix and one of the body
    /// strings.
    /// </summary>
    public static string[] tails = {
        StringResolver.ResolveString(1755067822),
        StringResolver.ResolveString(1755055318),
        StringResolver.ResolveString(1755055278),
        StringResolver.ResolveString(1755055270),
        StringResolver.ResolveString(1755055294),
        StringResolver.ResolveString(1755055286),
        StringResolver.ResolveString(1755055246),
        StringResolver.ResolveString(1755055239),
        StringResolver.ResolveString(1755055260),
        StringResolver.ResolveString(1755055253),
        StringResolver.ResolveString(1755055458),
        StringResolver.ResolveString(1755055483),
        StringResolver.ResolveString(1755055472),
        StringResolver.ResolveString(1755055433),
        StringResolver.ResolveString(1755055431),
        StringResolver.ResolveString(1755055452),
        StringResolver.ResolveString(1755055445),
        StringResolver.ResolveString(1755055394),
        StringResolver.ResolveString(1755055416),
        StringResolver.ResolveString(1755057106),
        StringResolver.ResolveString(1755055409),
        StringResolver.ResolveString(1755055374),
        StringResolver.ResolveString(1755055364),
        StringResolver.ResolveString(1755055378),
        StringResolver.ResolveString(1755055595),
        StringResolver.ResolveString(1755055584),
        StringResolver.ResolveString(1755055609),
        StringResolver.ResolveString(1755055607),
        StringResolver.ResolveString(1755055554),
        StringResolver.ResolveString(1755055577),
        StringResolver.ResolveString(1755055575),
        StringResolver.ResolveString(1755055533),
        StringResolver.ResolveString(1755055547),
        StringResolver.ResolveString(1755055542),
        StringResolver.ResolveString(1755057059),
        StringResolver.ResolveString(1755055198),
        StringResolver.ResolveString(1755086401)
    };
    /// <summary>
    /// Grouped in sixes per head index, in the order of plainVowels, so position = head index * 6 +
    /// vowel offset; Parse splits positions with % 6 and / 6, and Normalize indexes markedVowels
    /// the same way.
    /// </summary>
    static char[] parseVowels = StringResolver.ResolveString(1755055503).ToCharArray();
    static char[] markedVowels = StringResolver.ResolveString(1755055732).ToCharArray();
    /// <summary>
    /// Parse maps nasal position i to head index i + 1, and Normalize reads markedNasals[head index
    /// - 1], so both tables start at head index 1.
    /// </summary>
    static char[] parseNasals = StringResolver.ResolveString(1755055677).ToCharArray();
    static char[] markedNasals = StringResolver.ResolveString(1755055630).ToCharArray();
    static char[] plainVowels = {'A', 'E', 'I', 'O', 'U', 'V'};

    /// <summary>
    /// These overrides hand this class's three tables to SyllableBase.
    /// </summary>
    protected override string[] TailTable {
        get { return tails; }
    }

    protected override string[] BodyTable {
        get { return bodies; }
    }

    protected override string[] HeadTable {
        get { return heads; }
    }

    public static PinyinSyllable Parse(string value) {
        var syllable = new PinyinSyllable();
        // Upper-casing first means every letter written back below, and every table lookup, works
        // on upper-case text.
        var temp = value.ToUpperInvariant().ToCharArray();
        // index holds the latest table hit; pos holds the head index taken from a mark and stays
        // -1 while no mark has been seen.
        int index = -1, pos = -1;
        for (int i = 0; i < temp.Length; i++) {
            char c = temp[i];
            if (c == 220)
                temp[i] = 'V';
            else if (c == 609)
                temp[i] = 'G';
            else if ((index = Array.IndexOf(parseVowels, c)) != -1) {
                // Example: a hit at position 8 gives plain vowel 8 % 6 = 2, I, and head index 8 /
                // 6 = 1.
                temp[i] = plainVowels[index % 6];
                // A second marked vowel cannot be parsed: the input is printed, and a syllable
                // built from value -1 is returned in place of a parsed one.
                if (pos != -1) {
                    Console.WriteLine(StringResolver.ResolveString(1755057137) + value);
                    return CreateFromValue<PinyinSyllable>(-1);
                } else
                    pos = index / 6;
            } else if (c == 258) {
                // These four codes give their plain vowel and head index 2 without going through
                // the vowel table.
                temp[i] = 'A';
                pos = 2;
            } else if (c == 334) {
                temp[i] = 'O';
                pos = 2;
            } else if (c == 364) {
                temp[i] = 'U';
                pos = 2;
            } else if (c == 300) {
                temp[i] = 'I';
                pos = 2;
            } else if ((index = Array.IndexOf(parseNasals, c)) != -1) {
                // Example: a nasal at position 0 becomes N with head index 1.
                temp[i] = 'N';
                pos = index + 1;
            } else if (c == 7742) {
                // These two codes carry a fixed head index: the one written as M gives 1, and the
                // one written as N gives 3.
                temp[i] = 'M';
                pos = 1;
            } else if (c == 505) {
                temp[i] = 'N';
                pos = 3;
            }
        }
        // Each recognised mark has now been replaced by its plain letter, and pos keeps the head
        // index the mark gave.
        value = new string(temp);

        // The body is one letter, or two when value starts with one of the prefixes.
        int seek = 1;
        foreach (var prefix in prefixes) {
            if (value.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) {
                seek = 2;
                break;
            }
        }
        // Substring needs at least seek characters, so value must not be empty; a value starting
        // with NG never takes a body, so all of its text goes to the tail.
        if (Array.IndexOf(bodies, value.Substring(0, seek)) != -1
            && !(value.Length > 1 && value[0] == 'N' && value[1] == 'G')) {
            syllable.SetBody(value.Substring(0, seek));
        } else {
            // seek 0 makes the tail start at the first character.
            seek = 0;
            syllable.SetBody(string.Empty);
        }

        // A mark found above fixes the head index, and the tail is everything after the body.
        if (pos != -1) {
            syllable.SetHeadIndex((byte)pos);
            syllable.SetTail(value.Substring(seek));
        } else {
            char c = value[value.Length - 1];
            // Digits 1 to 5 give 0 to 4, for example '3' gives 2; any other character falls
            // outside 0 to 4, and those below '1' wrap to large values in the byte cast.
            byte tone = (byte)(c - '1');
            if (tone < 0 || tone > 4) {
                // A trailing combining grave or macron also sets the tone, and the mark is cut off
                // the tail.
                if (c == '\u0300') {
                    // A grave gives head index 3 and a macron head index 0, the same values as the
                    // digits 4 and 1.
                    syllable.SetHeadIndex(3);
                    syllable.SetTail(value.Substring(seek, value.Length - seek - 1));
                } else if (c == '\u0304') {
                    syllable.SetHeadIndex(0);
                    syllable.SetTail(value.Substring(seek, value.Length - seek - 1));
                } else {
                    // With neither a digit nor a mark, the head index is 4 and all text after the
                    // body becomes the tail.
                    syllable.SetHeadIndex(4);
                    syllable.SetTail(value.Substring(seek));
                }
            } else {
                syllable.SetHeadIndex(tone);
                // The digit is cut off the end of the tail.
                syllable.SetTail(value.Substring(seek, value.Length - seek - 1));
            }
        }
        return syllable;
    }

    public override SyllableBase CreateSyllable(int value) {
        return CreateFromValue<PinyinSyllable>(value);
    }

    public override string ToString() {
        // Example: body b, tail t and head index 2 print as bt3; head index 4 prints as bt with no
        // digit.
        return (GetBody() != StringResolver.ResolveString(1755086401) ? GetBody() : string.Empty)
               + (GetTail() != StringResolver.ResolveString(1755086401) ? GetTail() : string.Empty)
               + (GetHeadIndex() < heads.Length - 1 ? (GetHeadIndex() + 1).ToString() : string.Empty);
    }

    public string Normalize() {
        string body = GetBody() != StringResolver.ResolveString(1755086401) ? GetBody().ToLowerInvariant() : string.Empty;
        string tail = GetTail() != StringResolver.ResolveString(1755086401) ? GetTail() : string.Empty;
        if (GetHeadIndex() != 4) {
            if (tail.IndexOf('A') != -1)
                tail = GetTail().Replace('A', markedVowels[GetHeadIndex() * 6]);
            else if (tail.IndexOf('E') != -1)
                tail = GetTail().Replace('E', markedVowels[GetHeadIndex() * 6 + 1]);
            else if (tail.IndexOf('I') != -1 && tail != StringResolver.ResolveString(1755057106))
                tail = GetTail().Replace('I', markedVowels[GetHeadIndex() * 6 + 2]);
            else if (tail.IndexOf('O') != -1)
                tail = GetTail().Replace('O', markedVowels[GetHeadIndex() * 6 + 3]);
            else if (tail.IndexOf('U') != -1)
                tail = GetTail().Replace('U', markedVowels[GetHeadIndex() * 6 + 4]);
            else if (tail.IndexOf('V') != -1)
                tail = GetTail().Replace('V', markedVowels[GetHeadIndex() * 6 + 5]);
            else if (tail.Length == 0 && GetBody() == StringResolver.ResolveString(1755057067))
                body = GetBody().Replace('N', markedNasals[GetHeadIndex() - 1]).ToLowerInvariant();
            else if (tail == StringResolver.ResolveString(1755057059))
                tail = GetTail().Replace('N', markedNasals[GetHeadIndex() - 1]).ToLowerInvariant();
        }
        // The body was lower-cased above, so both parts come out in lower case.
        tail = tail.ToLowerInvariant();
        return body + tail;
    }

    public bool Equals(PinyinSyllable other) {
        // Two syllables are equal when their body, tail and head indices match, whatever their
        // strings are.
        return GetBodyIndex() == other.GetBodyIndex() && GetTailIndex() == other.GetTailIndex() && GetHeadIndex() == other.GetHeadIndex();
    }
}
