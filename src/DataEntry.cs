/// <summary>
/// A text tagged with the index of its field; two entries are equal when both the index and the
/// text match, and a null text hashes as zero.
/// </summary>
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

	public override bool Equals(object obj)
	{
		DataEntry other = obj as DataEntry;
		return other != null && other.fieldIndex == this.fieldIndex && other.text == this.text;
	}

	public override int GetHashCode()
	{
		return this.fieldIndex ^ (this.text == null ? 0 : this.text.GetHashCode());
	}
}
