/*
 * Wraps streams and byte arrays in BZip2 or zlib compression from the Ionic libraries, and
 * CompressionAlgorithm.None passes data through untouched. The two factory methods choose the
 * wrapper from the algorithm. Compress and Decompress build on those factories with in-memory
 * streams. Each wrapper is created with leaveOpen set to true, so closing it does not close the
 * stream it wraps.
 */
using System.IO;
using Dict;
using Ionic.BZip2;
using Ionic.Zlib;

[Export]
internal static class CompressionStreams
{
    internal static Stream CreateCompressStream(Stream stream, CompressionAlgorithm algorithm)
    {
        switch (algorithm)
        {
            case CompressionAlgorithm.BZip2:
                // The true argument leaves the wrapped stream open after this compressor closes.
                return new BZip2OutputStream(stream, true);
            case CompressionAlgorithm.Zlib:
                return new ZlibStream(stream, CompressionMode.Compress, true);
            case CompressionAlgorithm.None:
            // Any algorithm value not listed here also returns the stream itself, so data passes
            // through uncompressed.
            default:
                return stream;
        }
    }

    internal static Stream CreateDecompressStream(Stream stream, CompressionAlgorithm algorithm)
    {
        switch (algorithm)
        {
            case CompressionAlgorithm.BZip2:
                return new BZip2InputStream(stream, true);
            case CompressionAlgorithm.Zlib:
                return new ZlibStream(stream, CompressionMode.Decompress, true);
            case CompressionAlgorithm.None:
            default:
                return stream;
        }
    }

    [Export]
    internal static byte[] Compress(byte[] data, CompressionAlgorithm algorithm)
    {
        // None returns the very same array instance, not a copy.
        if (algorithm == CompressionAlgorithm.None)
            return data;

        using (MemoryStream output = new MemoryStream())
        {
            using (Stream compressor = CreateCompressStream(output, algorithm))
            {
                compressor.Write(data, 0, data.Length);
                // Closing the compressor writes its final block before ToArray is read; reading
                // first could return truncated output.
                compressor.Close();
                return output.ToArray();
            }
        }
    }

    [Export]
    internal static byte[] Decompress(byte[] data, CompressionAlgorithm algorithm)
    {
        // None returns the input array itself.
        if (algorithm == CompressionAlgorithm.None)
            return data;

        using (MemoryStream input = new MemoryStream(data))
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (Stream decompressor = CreateDecompressStream(input, algorithm))
                {
                    byte[] buffer = new byte[4096];
                    int read;
                    // The data is read in 4096-byte chunks until Read returns 0 at the end of the
                    // decompressed data.
                    while ((read = decompressor.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                    }
                    decompressor.Close();
                    return output.ToArray();
                }
            }
        }
    }
}
