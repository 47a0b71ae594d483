using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Dict;

public class BinaryStream : IDisposable
{
	public BinaryStream(Stream stream) { throw new NotImplementedException(); }
	public BinaryStream(Stream stream, int intWidth) { throw new NotImplementedException(); }
	public void Dispose() { }
	public static int GetByteWidth(long value) { throw new NotImplementedException(); }
	public int GetIntWidth() { throw new NotImplementedException(); }
	public void SetEncoding(Encoding encoding) { throw new NotImplementedException(); }
	public void Seek(long offset) { throw new NotImplementedException(); }
	public void Seek(long offset, SeekOrigin origin) { throw new NotImplementedException(); }
	public void Seek(int baseOffset, int offset) { throw new NotImplementedException(); }
	public void MoveTo(long offset) { throw new NotImplementedException(); }
	public void MoveTo(int baseOffset, int offset) { throw new NotImplementedException(); }
	public void SetPosition(long offset) { throw new NotImplementedException(); }
	public void SetPosition(int baseOffset, int offset) { throw new NotImplementedException(); }
	public int GetPosition() { throw new NotImplementedException(); }
	public int GetOffset() { throw new NotImplementedException(); }
	public long GetObjectPosition() { throw new NotImplementedException(); }
	public int GetBlockOffset() { throw new NotImplementedException(); }
	public int GetWritePosition() { throw new NotImplementedException(); }
	public int StartBlock() { throw new NotImplementedException(); }
	public long GetLength() { throw new NotImplementedException(); }
	public int ReadInt(int width) { throw new NotImplementedException(); }
	public int ReadFixed(int width) { throw new NotImplementedException(); }
	public int ReadDirect(int width) { throw new NotImplementedException(); }
	public int hqd(int width) { throw new NotImplementedException(); }
	public void WriteInt(int value, int width) { throw new NotImplementedException(); }
	public void WriteFixed(int value, int width) { throw new NotImplementedException(); }
	public void WriteDirect(int value, int width) { throw new NotImplementedException(); }
	public void WriteValue(int value, int width) { throw new NotImplementedException(); }
	public int ReadInt32() { throw new NotImplementedException(); }
	public void WriteInt32(int value) { throw new NotImplementedException(); }
	public void WriteInt32Array(IList<int> values) { throw new NotImplementedException(); }
	public int ReadPackedInt() { throw new NotImplementedException(); }
	public void WritePackedInt(int value) { throw new NotImplementedException(); }
	public int ReadUCode() { throw new NotImplementedException(); }
	public void WriteUCode(int value) { throw new NotImplementedException(); }
	public int ReadCount() { throw new NotImplementedException(); }
	public void WriteCount(int value) { throw new NotImplementedException(); }
	public int bfc() { throw new NotImplementedException(); }
	public TypeCodes.CompressionCode ReadCompressionCode() { throw new NotImplementedException(); }
	public void WriteCompressionCode(TypeCodes.CompressionCode code) { throw new NotImplementedException(); }
	public IList<int> ReadIntList() { throw new NotImplementedException(); }
	public void WriteIntList(IList<int> values) { throw new NotImplementedException(); }
	public IList<int> ReadList() { throw new NotImplementedException(); }
	public void WriteList(IList<int> values) { throw new NotImplementedException(); }
	public IList<int> ReadSortedList() { throw new NotImplementedException(); }
	public void WriteSortedList(IList<int> values) { throw new NotImplementedException(); }
	public int[] ReadArrayToEnd() { throw new NotImplementedException(); }
	public void WriteCodes(int[] codes) { throw new NotImplementedException(); }
	public string ReadString() { throw new NotImplementedException(); }
	public void WriteString(string value) { throw new NotImplementedException(); }
	public string ReadString0() { throw new NotImplementedException(); }
	public void WriteString0(string value) { throw new NotImplementedException(); }
	public byte[] ReadBytes() { throw new NotImplementedException(); }
	public byte[] GetBytes() { throw new NotImplementedException(); }
	public byte[] ReadCompressedBlock() { throw new NotImplementedException(); }
	public void WriteCompressed(byte[] data, CompressionAlgorithm algorithm) { throw new NotImplementedException(); }
	public void WriteBlock(byte[] data, CompressionAlgorithm algorithm) { throw new NotImplementedException(); }
	public void Write(byte[] data, CompressionAlgorithm algorithm) { throw new NotImplementedException(); }
}
