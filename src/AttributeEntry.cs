/// <summary>
/// An immutable pair of a one-byte key and any value, which AttributeReader searches.
/// </summary>
public class AttributeEntry
{
	private byte key;
	private object value;

	public AttributeEntry(byte key, object value)
	{
		this.key = key;
		this.value = value;
	}

	public byte GetKey() { return this.key; }

	public object GetValue() { return this.value; }
}
