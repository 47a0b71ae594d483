using System.Drawing;

public sealed class GlyphSetOne : CharacterSource
{
    public string Description
    {
        get { return StringResolver.ResolveString(1755064666); }
    }

    public Bitmap Image
    {
        get { return ImageResources.Bitmap17(); }
    }

    public string Title
    {
        get { return StringResolver.ResolveString(1755064617); }
    }

    public string[] Bodies
    {
        get { return SyllableParser.bodies; }
    }

    public string[] Tails
    {
        get { return SyllableParser.tails; }
    }

    public string[] Tags
    {
        get { return SyllableParser.heads; }
    }

    /// <summary>
    /// Accepts only the digits 1 to 5 as tone-style characters for this set.
    /// </summary>
    public bool IsSupportedChar(char value)
    {
        return value >= '1' && value <= '5';
    }

    public SyllableBase FindByName(string name)
    {
        return SyllableParser.Parse(name);
    }

    public SyllableBase FindById(int id)
    {
        return SyllableBase.CreateFromValue<SyllableParser>(id);
    }

    /// <summary>
    /// The name is ignored; the tag depends only on the index.
    /// </summary>
    public string GetTagAt(string name, int index)
    {
        return Tags[index];
    }
}
