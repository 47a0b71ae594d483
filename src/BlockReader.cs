using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Buffers entry groups for one block. A written block is a zlib block holding the packed group
/// count, then per group the packed entry count and each entry's field byte and text.
/// </summary>
internal class BlockReader
{
	private MemoryStream buffer = new MemoryStream();
	private BinaryStream writer;
	private int count;

	public BlockReader()
	{
		this.writer = new BinaryStream(this.buffer);
	}

	/// <summary>
	/// The tag is the group's 1-based slot in the block, kept in a byte, so slot 256 arrives as 0.
	/// </summary>
	public static IEnumerable<DataEntry> ReadEntries(BinaryStream stream, PackedKey key)
	{
		stream.Seek((long)key.GetCode());
		using (BinaryStream reader = new BinaryStream(new MemoryStream(stream.ReadBytes(), false)))
		{
			reader.SetEncoding(stream.GetEncoding());
			int groups = reader.ReadPackedInt();
			for (int g = 1; g <= groups; g++)
			{
				int n = reader.ReadPackedInt();
				List<DataEntry> entries = new List<DataEntry>(n);
				for (int i = 0; i < n; i++)
				{
					byte field = (byte)reader.ReadInt(1);
					entries.Add(new DataEntry(field, reader.ReadString()));
				}
				if ((byte)g == key.GetTag())
					return entries;
			}
		}
		throw new DataFormatException("Entry slot " + key.GetTag() + " not in block");
	}

	public int Add(IEnumerable<DataEntry> entries)
	{
		List<DataEntry> list = new List<DataEntry>(entries);
		this.writer.WritePackedInt(list.Count);
		foreach (DataEntry entry in list)
		{
			this.writer.WriteInt(entry.GetFieldIndex(), 1);
			this.writer.WriteString(entry.GetText());
		}
		return ++this.count;
	}

	public int GetByteSize()
	{
		return (int)this.buffer.Length;
	}

	public int GetCount()
	{
		return this.count;
	}

	public void WriteTo(BinaryStream stream)
	{
		MemoryStream block = new MemoryStream();
		BinaryStream head = new BinaryStream(block);
		head.WritePackedInt(this.count);
		this.buffer.WriteTo(block);
		stream.WriteCompressed(block.ToArray(), Dict.CompressionAlgorithm.Zlib);
		this.buffer.SetLength(0);
		this.count = 0;
	}

	public void SetEncoding(Encoding encoding)
	{
		this.writer.SetEncoding(encoding);
	}
}
