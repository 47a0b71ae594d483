public class TypeCodes
{
	public enum CompressionCode
	{
		Single = 0,
		Pair = 1,
		Triple = 2,
		Sequence = 3
	}
}
