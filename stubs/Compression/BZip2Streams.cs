// Hands the compression library's names on to the NuGet package DotNetZip (Ionic.BZip2).
using System.IO;

namespace Dict
{
	public class BZip2CompressStream : Ionic.BZip2.BZip2OutputStream
	{
		public BZip2CompressStream(Stream stream, bool leaveOpen)
			: base(stream, leaveOpen)
		{
		}
	}

	public class BZip2DecompressStream : Ionic.BZip2.BZip2InputStream
	{
		public BZip2DecompressStream(Stream stream, bool leaveOpen)
			: base(stream, leaveOpen)
		{
		}
	}
}
