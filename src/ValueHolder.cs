/// <summary>
/// Holds one object of any type that callers read and replace; it starts as null.
/// </summary>
public class ValueHolder
{
	private object value;

	public object GetValue() { return value; }
	public void SetValue(object value) { this.value = value; }
}
