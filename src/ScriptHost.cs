/// <summary>
/// Three interfaces: a host that hands out a document script for changing style values, and a
/// window script that scrolls to a position.
/// </summary>
public interface ScriptHost
{
    DocumentScript GetStyle();
}

public interface DocumentScript
{
    void RemoveAttribute(string name, int flags);
    void SetBackgroundImage(string value);
    void SetFontSize(string value);
    void SetBackgroundColor(string value);
}

public interface WindowScript
{
    void ScrollTo(int x, int y);
}
