/*
 * Reads and writes the program's binary layouts over one stream, which it closes on Dispose. All
 * reads and writes go straight to the stream at its current position, so callers place it with
 * Seek first. The int width, 4 unless given, governs ReadInt32 and WriteInt32 and the list counts
 * built on them. The settable encoding covers both string forms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Dict;

/// <summary>
/// Unbuffered little-endian reader and writer over a stream. Fixed-width ints take a byte width;
/// packed ints are 7-bit groups, lowest first, with the high bit marking a following group.
/// </summary>
public class BinaryStream : IDisposable
{
	private Stream stream;
	private int intWidth;
	private Encoding encoding = Encoding.UTF8;

	public BinaryStream(Stream stream) : this(stream, 4) { }

	public BinaryStream(Stream stream, int intWidth)
	{
		this.stream = stream;
		this.intWidth = intWidth;
	}

	public void Dispose() { this.stream.Dispose(); }

	public static int GetByteWidth(long value)
	{
		// Gives the smallest width from 1 to 4 that holds a value: 0x1234 gives 2. Any negative
		// value gives 1.
		return value < 0x100 ? 1 : value < 0x10000 ? 2 : value < 0x1000000 ? 3 : 4;
	}

	public int GetIntWidth() { return this.intWidth; }

	internal Encoding GetEncoding() { return this.encoding; }

	public void SetEncoding(Encoding encoding) { this.encoding = encoding; }

	public void Seek(long offset) { this.stream.Position = offset; }

	public void Seek(long offset, SeekOrigin origin) { this.stream.Seek(offset, origin); }

	public void Seek(int baseOffset, int offset) { this.stream.Position = (long)baseOffset + offset; }

	public int GetPosition() { return (int)this.stream.Position; }

	public long GetLength() { return this.stream.Length; }

	private int ReadByte()
	{
		int b = this.stream.ReadByte();
		if (b < 0)
			throw new EndOfStreamException();
		return b;
	}

	public int ReadInt(int width)
	{
		int value = 0;
		for (int i = 0; i < width; i++)
			value |= ReadByte() << (i << 3);
		return value;
	}

	public void WriteInt(int value, int width)
	{
		for (int i = 0; i < width; i++)
			this.stream.WriteByte((byte)(value >> (i << 3)));
	}

	public int ReadInt32()
	{
		return ReadInt(this.intWidth);
	}

	public void WriteInt32(int value)
	{
		WriteInt(value, this.intWidth);
	}

	public void WriteInt32Array(IList<int> values)
	{
		WriteInt32(values.Count);
		// At least one value is required, because values[0] is read unconditionally. The values 5,
		// 8, 12 are written as 3, 5, 3, 4: the count, the first value, then the differences.
		WriteInt32(values[0]);
		for (int i = 1; i < values.Count; i++)
			WriteInt32(values[i] - values[i - 1]);
	}

	public int ReadPackedInt()
	{
		int value = 0;
		for (int shift = 0; ; shift += 7)
		{
			int b = ReadByte();
			// For example, bytes 0xAC 0x02 give 0x2C plus 2 shifted left by 7, which is 44 + 256 =
			// 300.
			value |= (b & 0x7F) << shift;
			if (b < 0x80)
				return value;
		}
	}

	public void WritePackedInt(int value)
	{
		// Going through uint lets the loop end for negative values; -1 takes five bytes.
		uint v = (uint)value;
		while (v >= 0x80)
		{
			this.stream.WriteByte((byte)(v | 0x80));
			v >>= 7;
		}
		this.stream.WriteByte((byte)v);
	}

	public TypeCodes.CompressionCode ReadCompressionCode()
	{
		return (TypeCodes.CompressionCode)ReadByte();
	}

	public void WriteCompressionCode(TypeCodes.CompressionCode code)
	{
		this.stream.WriteByte((byte)code);
	}

	public IList<int> ReadIntList()
	{
		// Mirrors WriteIntList: a count of the set width, then that many values of the same width.
		int[] values = new int[ReadInt32()];
		for (int i = 0; i < values.Length; i++)
			values[i] = ReadInt32();
		return new List<int>(values);
	}

	public void WriteIntList(IList<int> values)
	{
		WriteInt32(values.Count);
		foreach (int value in values)
			WriteInt32(value);
	}

	public IList<int> ReadList()
	{
		// Reads the packed count-then-values layout that WriteList writes.
		return new List<int>(ReadArrayToEnd());
	}

	public void WriteList(IList<int> values)
	{
		WritePackedInt(values.Count);
		foreach (int value in values)
			WritePackedInt(value);
	}

	public IList<int> ReadSortedList()
	{
		int[] values = ReadArrayToEnd();
		// Undoes WriteSortedList's deltas with a running sum, so the stored 3, 5, 3, 4 come back
		// as 5, 8, 12.
		for (int i = 1; i < values.Length; i++)
			values[i] += values[i - 1];
		return new List<int>(values);
	}

	public void WriteSortedList(IList<int> values)
	{
		WritePackedInt(values.Count);
		for (int i = 0; i < values.Count; i++)
			WritePackedInt(i == 0 ? values[0] : values[i] - values[i - 1]);
	}

	public int[] ReadArrayToEnd()
	{
		int[] values = new int[ReadPackedInt()];
		for (int i = 0; i < values.Length; i++)
			values[i] = ReadPackedInt();
		return values;
	}

	public void WriteCodes(int[] codes)
	{
		WriteList(codes);
	}

	private byte[] ReadRaw(int length)
	{
		byte[] data = new byte[length];
		int done = 0;
		while (done < length)
		{
			int read = this.stream.Read(data, done, length - done);
			if (read <= 0)
				throw new EndOfStreamException();
			done += read;
		}
		return data;
	}

	public string ReadString()
	{
		return this.encoding.GetString(ReadRaw(ReadPackedInt()));
	}

	public void WriteString(string value)
	{
		byte[] data = this.encoding.GetBytes(value);
		WritePackedInt(data.Length);
		this.stream.Write(data, 0, data.Length);
	}

	public string ReadString0()
	{
		// The terminator unit is the encoding's size for "\0", one byte in UTF-8 and two in
		// UTF-16. Text is therefore read unit by unit and ends at the first all-zero unit.
		int unit = this.encoding.GetByteCount("\0");
		MemoryStream text = new MemoryStream();
		for (;;)
		{
			byte[] chunk = ReadRaw(unit);
			if (Array.TrueForAll(chunk, b => b == 0))
				return this.encoding.GetString(text.ToArray());
			text.Write(chunk, 0, unit);
		}
	}

	public void WriteString0(string value)
	{
		byte[] data = this.encoding.GetBytes(value + "\0");
		this.stream.Write(data, 0, data.Length);
	}

	/// <summary>
	/// A block is the algorithm byte, the packed stored length, then the stored bytes.
	/// </summary>
	public byte[] ReadBytes()
	{
		CompressionAlgorithm algorithm = (CompressionAlgorithm)ReadByte();
		return CompressionStreams.Decompress(ReadRaw(ReadPackedInt()), algorithm);
	}

	public void WriteCompressed(byte[] data, CompressionAlgorithm algorithm)
	{
		byte[] stored = CompressionStreams.Compress(data, algorithm);
		// The algorithm byte goes before the packed stored length, the order ReadBytes expects.
		this.stream.WriteByte((byte)algorithm);
		WritePackedInt(stored.Length);
		this.stream.Write(stored, 0, stored.Length);
	}
}
