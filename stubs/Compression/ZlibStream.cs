// Hands the compression library's names on to the NuGet package DotNetZip (Ionic.Zlib, RFC 1950).
using System.IO;

namespace Dict
{
	public enum ZlibMode
	{
		Compress = 0,
		Decompress = 1
	}

	public class ZlibStream : Ionic.Zlib.ZlibStream
	{
		public ZlibStream(Stream stream, ZlibMode mode, bool leaveOpen)
			: base(stream, mode == ZlibMode.Compress ? Ionic.Zlib.CompressionMode.Compress : Ionic.Zlib.CompressionMode.Decompress, leaveOpen)
		{
		}
	}
}
