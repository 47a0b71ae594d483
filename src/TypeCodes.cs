/// <summary>
/// The shape of a stored IntSequence by its length. Every shape is non-zero, so a zero code byte
/// means an inline value with no sequence behind it.
/// </summary>
public class TypeCodes
{
	public enum CompressionCode
	{
		None = 0,
		Single = 1,
		Pair = 2,
		Triple = 3,
		Sequence = 4
	}
}
