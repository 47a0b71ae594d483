/// <summary>
/// Holds one string that callers read and replace; it starts as null.
/// </summary>
public class TextHolder
{
	private string text;

	public string GetText() { return text; }
	public void SetText(string value) { text = value; }
}
