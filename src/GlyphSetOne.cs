/*
 * Supplies the CharacterSource hooks for syllables backed by PinyinSyllable: its body, tail and
 * head tables, parsing, creation from an integer value, and the resolved title and data-name
 * strings.
 */
using System.Drawing;

public sealed class GlyphSetOne : CharacterSource
{
    public override string GetDataName()
    {
        return StringResolver.ResolveString(1755064666);
    }

    public override Bitmap GetIconSource()
    {
        return ImageResources.Bitmap17();
    }

    public override string GetTitle()
    {
        return StringResolver.ResolveString(1755064617);
    }

    public override string[] GetBodies()
    {
        return PinyinSyllable.bodies;
    }

    public override string[] GetTails()
    {
        return PinyinSyllable.tails;
    }

    public override string[] GetTones()
    {
        return PinyinSyllable.heads;
    }

    /// <summary>
    /// Only the digits 1 to 5 count as tone marks.
    /// </summary>
    public override bool IsToneMark(char value)
    {
        return value >= '1' && value <= '5';
    }

    public override SyllableBase ParseSyllable(string name)
    {
        return PinyinSyllable.Parse(name);
    }

    public override SyllableBase GetSyllable(int id)
    {
        return SyllableBase.CreateFromValue<PinyinSyllable>(id);
    }

    /// <summary>
    /// The name is ignored; index picks straight from the heads table, so it must lie within that
    /// array.
    /// </summary>
    public override string GetToneText(string name, int index)
    {
        return GetTones()[index];
    }
}
