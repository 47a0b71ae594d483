using System;
using System.Drawing;

public sealed class GlyphSetTwo : CharacterSource
{
    public string AltDescription
    {
        get { return StringResolver.ResolveString(1755064678); }
    }

    public Bitmap AltImage
    {
        get { return ImageResources.Bitmap04(); }
    }

    public string AltTitle
    {
        get { return StringResolver.ResolveString(1755064651); }
    }

    public string[] AltBodies
    {
        get { return SymbolCatalog.bodies; }
    }

    public string[] AltValues
    {
        get { return SymbolCatalog.tails; }
    }

    public string[] AltTags
    {
        get { return SymbolCatalog.heads; }
    }

    /// <summary>
    /// This set accepts digits 1 to 6, one more than GlyphSetOne.
    /// </summary>
    public bool IsExtendedChar(char value)
    {
        return value >= '1' && value <= '6';
    }

    public SyllableBase FindExtendedByName(string name)
    {
        return SymbolCatalog.Parse(name);
    }

    public SyllableBase FindExtendedById(int id)
    {
        return SyllableBase.CreateFromValue<SymbolCatalog>(id);
    }

    public string GetAltTagAt(string name, int index)
    {
        // Names ending in one of the listed ending characters take their tag from the alternative
        // head table.
        if (Array.IndexOf<char>(SymbolCatalog.endings, name[name.Length - 1]) != -1)
        {
            return SymbolCatalog.altHeads[index];
        }
        return AltTags[index];
    }
}
