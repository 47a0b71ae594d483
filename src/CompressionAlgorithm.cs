/*
 * Compression kinds by stored number, with None as zero.
 */
namespace Dict
{
	public enum CompressionAlgorithm
	{
		None = 0,
		Zlib = 1,
		BZip2 = 2
	}
}
