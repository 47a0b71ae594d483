/*
 * Supplies the same CharacterSource hooks as the PinyinSyllable-based set, but over the
 * SymbolCatalog tables, with the digits 1 to 6 as tone marks.
 */
using System;
using System.Drawing;

public sealed class GlyphSetTwo : CharacterSource
{
    public override string GetDataName()
    {
        return StringResolver.ResolveString(1755064678);
    }

    public override Bitmap GetIconSource()
    {
        return ImageResources.Bitmap04();
    }

    public override string GetTitle()
    {
        return StringResolver.ResolveString(1755064651);
    }

    public override string[] GetBodies()
    {
        return SymbolCatalog.bodies;
    }

    public override string[] GetTails()
    {
        return SymbolCatalog.tails;
    }

    public override string[] GetTones()
    {
        return SymbolCatalog.heads;
    }

    public override bool IsToneMark(char value)
    {
        return value >= '1' && value <= '6';
    }

    public override SyllableBase ParseSyllable(string name)
    {
        return SymbolCatalog.Parse(name);
    }

    public override SyllableBase GetSyllable(int id)
    {
        return SyllableBase.CreateFromValue<SymbolCatalog>(id);
    }

    public override string GetToneText(string name, int index)
    {
        // When the name's last character is in SymbolCatalog.endings, the tone text comes from
        // altHeads, otherwise from heads. An empty name throws here, because its last character is
        // indexed.
        if (Array.IndexOf<char>(SymbolCatalog.endings, name[name.Length - 1]) != -1)
        {
            return SymbolCatalog.altHeads[index];
        }
        return GetTones()[index];
    }
}
