using System;
using System.Globalization;
using System.Text;

[Export]
internal static class NumberText
{
    private static readonly string[] Separators = new string[] { "," };

    [Export]
    public static string ToDecimalString(int value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    [Export]
    public static string[] SplitBySeparators(string text)
    {
        // The separator is matched exactly with no trimming, and empty entries are kept, so "a,,b"
        // gives three parts.
        return text.Split(Separators, StringSplitOptions.None);
    }

    [Export]
    public static bool ParseBool(string text, bool defaultValue)
    {
        if (string.IsNullOrEmpty(text)) return defaultValue;
        text = text.Trim().ToUpperInvariant();
        // The default decides which words are checked. With true, only FALSE, NO or 0 give false,
        // and any other text keeps the default.
        if (defaultValue)
        {
            if (text == "FALSE" || text == "NO" || text == "0") return false;
            return true;
        }
        if (text == "TRUE" || text == "YES" || text == "1") return true;
        return false;
    }

    public static string ParseUnicodeEscape(string text)
    {
        // take a string of the form U+9725 or U-9725 (hex) and
        // convert to a UTF-32 string
        if (text == null) return null;
        text = text.Trim();
        if (text.Length < 3) return null;
        char c1 = text[0];
        char c2 = text[1];
        switch (c1)
        {
            case 'u':
            case 'U':
                switch (c2)
                {
                    case '+':
                    case '-':
                        // -1 marks failure, and any negative result is treated as not parsed, as is a
                        // surrogate or a value above the Unicode range.
                        int num = ParseHex(text.Substring(2), -1);
                        if (IsScalarValue(num))
                            return char.ConvertFromUtf32(num);
                        break;
                }
                break;
        }
        return null;
    }

    public static string DecodeNumericEntity(string text)
    {
        // take a string of the form &#9725; or &#x9725;
        // return a UTF-32 string if sucessfully converted
        if (text == null) return null;
        text = text.Trim();
        if (text.Length < 4) return null;
        if (text[0] != '&' || text[1] != '#') return null;
        if (text[text.Length-1] != ';') return null;  // semi-colon required in HTML
        // hex entity
        if (text[2] == 'x')
        {
            // The substring drops the leading "&#x" and the final ';'. Only a lowercase 'x' is
            // taken as hex, so "&#X...;" goes to the decimal branch.
            int num1 = ParseHex(text.Substring(3, text.Length - 4), -1);
            if (IsScalarValue(num1))
                return char.ConvertFromUtf32(num1);
        }
        else
        {
            // decimal entity
            int num2 = ParseInt(text.Substring(2, text.Length - 3), -1);
            if (IsScalarValue(num2))
                return char.ConvertFromUtf32(num2);
        }
        return null;
    }

    // A code point that ConvertFromUtf32 takes: in the Unicode range and not a surrogate.
    private static bool IsScalarValue(int cp)
    {
        return CodePointParser.IsValidCodePoint(cp) && (cp < 0xD800 || cp > 0xDFFF);
    }

    [Export]
    public static int ParseInt(string text, int defaultValue)
    {
        // assumed that string is an Integer number, return Int32
        // if failure return default value

        int num;
        if (Int32.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out num))
            return num;
        return defaultValue;
    }

    [Export]
    public static int ParseHex(string text, int defaultValue)
    {
        // assumed that string is an Hex number, return Int32
        // if failure return default value

        int num;
        // HexNumber takes bare hex digits with no "0x" prefix and no sign. Eight-digit values with
        // the top bit set come back negative, and the callers reject them with their -1 check.
        if (Int32.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out num))
            return num;
        return defaultValue;
    }

    [Export]
    public static string SafeSubstring(string text, int start, int length)
    {
        // this is equivalent of the VB .NET Mid function
        int num;
        if (string.IsNullOrEmpty(text) || start >= text.Length) return string.Empty;
        // The length is clamped to the end of the string, so ("ABCDE", 3, 5) gives "DE".
        num = (start + length > text.Length) ? text.Length - start : length;
        return text.Substring(start, num);
    }

    [Export]
    public static string RemoveControlChars(string text)
    {
        // remove garbage characters from clipboard text
        int count = text.Length;
        char[] chArray = new char[count];
        int num3 = -1; // result char index
        for (int i = 0; i < count; i++)
        {
            char tempChar = text[i]; // current char
            // Only characters above 0x1F are kept, so tab, CR and LF are dropped too, while
            // characters from 0x7F upward stay.
            if (tempChar > 0x1f)
                chArray[++num3] = tempChar;
        }
        // Turning the last index into a count makes num3 the length of the result.
        if (++num3 != 0)
        {
            // When nothing was dropped, the same string instance is returned.
            if (num3 == count) return text;
            return new string(chArray, 0, num3);
        }
        return string.Empty;
    }

    [Export]
    public static string ToNumeralText(int num, NumberFormatOptions options)
    {
        // Traditional or simplified characters?
        bool trad = (options & NumberFormatOptions.IsTraditional) == NumberFormatOptions.IsTraditional;

        // Formal (financial) numerals or everyday ones?
        bool formal = (options & NumberFormatOptions.IsFormal) == NumberFormatOptions.IsFormal;

        // Circle zero or 零.
        char zero_show = (options & NumberFormatOptions.ShowWithFullwidthZero) == NumberFormatOptions.ShowWithFullwidthZero ? '○' : '零';

        // Digits list.
        string num_chars = formal ? trad ? "零壹貳參肆伍陸柒捌玖" : "零壹贰叁肆伍陆柒捌玖" :
                                             "零一二三四五六七八九";

        // Numerals/unit list, only order of power 0-4 are used here.
        string unit_chars = formal ? trad ? "拾佰仟萬億" : "拾佰仟万亿" :
                                              trad ? "十百千萬億" : "十百千万亿";

        var sb = new System.Text.StringBuilder();

        // Edge case 0.
        if (num == 0) { return zero_show.ToString(); }

        // Edge case of the sign.
        if (num < 0)
        {
            sb.Append(trad ? '負' : '负');
            num = -num;
        }

        if ((options & NumberFormatOptions.ShowWithCardinals) == NumberFormatOptions.ShowWithCardinals)
        {
            string num_str = ToDecimalString(num);
            foreach (char char_int in num_str)
            {
                // Each decimal digit maps to its numeral by subtracting '0', so 2024 gives 二零二四,
                // always using 零 from num_chars and never zero_show.
                sb.Append(num_chars[char_int - '0']);
            }

            return sb.ToString();
        }



        // pow records the power of ten just written and decides where a zero must be inserted
        // between groups.
        int pow = 0;
        if (num >= 100)
        {
            if (num > 99999999) // Handle Power 11 (Hundred Millions). (Units are in terms of powers of 10.)
            {
                // The quotient above 亿 is written by the same rules through recursion, then the
                // remainder continues below.
                sb.Append(ToNumeralText(num / 100000000, options));
                sb.Append(unit_chars[4]);
                num %= 100000000;
                pow = 9;
            }

            if (num > 9999) // Handle Power 7 (Ten Millions to Myriads).
            {
                // A zero marks an empty ten-million place after the 亿 part.
                if (pow != 0 && num < 10000000)
                    sb.Append(zero_show);
                sb.Append(ToNumeralText(num / 10000, options));
                sb.Append(unit_chars[3]);
                num %= 10000;
                pow = 5;
            }

            if (num > 999) // Power 3 (Thousands).
            {
                if (pow > 5 || (pow > 0 && num < 100))
                    sb.Append(zero_show);
                sb.Append(num_chars[num / 1000]);
                sb.Append(unit_chars[2]);
                num %= 1000;
                pow = 4;
            }

            if (num > 99) // Power 2 (Hundreds).
            {
                int hundreds = num / 100;
                if (pow > 4 || (pow > 0 && num < 10))
                    sb.Append(zero_show);
                sb.Append(num_chars[hundreds]);
                sb.Append(unit_chars[1]);
                num %= 100;
                pow = 3;
            }

            if (num > 0)
            {
                // This fills the gap before the last two digits, so 10005 gives 一万零五 and 105 gives
                // 一百零五.
                if ((pow > 0 && num < 10) || pow > 3)
                    sb.Append(zero_show);
            }

        }


        // With a higher unit already written, 10 to 19 keep the leading one, so 115 gives 一百一十五,
        // while a bare 15 gives 十五.
        if (num > 19 || (pow > 0 && num > 9)) // Handle Power 1 (Tens).
        {
            sb.Append(num_chars[num / 10]);
            sb.Append(unit_chars[0]);
            int ones = num % 10;
            if (ones > 0)
                sb.Append(num_chars[ones]);
        }
        else if (num >= 10)
        { // (Power 1 = 10 -> 19)
            sb.Append(unit_chars[0]);
            if (num > 10)
                sb.Append(num_chars[num - 10]);
        }
        else if (num > 0)
        {
            sb.Append(num_chars[num]);
        }

        return sb.ToString();
    }
}
