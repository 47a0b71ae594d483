public class DataEntry
{
	private byte fieldIndex;
	private string text;

	public DataEntry(byte fieldIndex, string text)
	{
		this.fieldIndex = fieldIndex;
		this.text = text;
	}

	public byte GetFieldIndex() { return this.fieldIndex; }

	public string GetText() { return this.text; }
}
