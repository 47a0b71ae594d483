/*
 * Records where each embedded file's block starts, and stores that record in the same stream. When
 * writing, call Add for each file, then Finish, then WriteAttributes; before Finish runs, the
 * recorded table offset is still 0. When reading, the constructor loads the table once, and Find
 * hands out Links that seek to their block only when their data is read.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Embedded files by name. Add writes each file's block at once; Finish writes the name table, a
/// zlib block of the packed count and each name with its block offset. Attribute 1 holds the
/// table's offset.
/// </summary>
internal class LinkIndex : IAttributeWritable
{
	private BinaryStream stream;
	private Dictionary<string, int> offsets = new Dictionary<string, int>();
	private int tableOffset;

	public LinkIndex(BinaryStream stream)
	{
		this.stream = stream;
	}

	public LinkIndex(BinaryStream stream, IList<AttributeEntry> attributes)
	{
		this.stream = stream;
		// The caller's position is restored after the table is read, so loading leaves the stream
		// where it was.
		long position = stream.GetPosition();
		stream.Seek(AttributeReader.GetRequired<int>(attributes, 1));
		using (BinaryStream reader = new BinaryStream(new MemoryStream(stream.ReadBytes(), false)))
		{
			for (int count = reader.ReadPackedInt(); count > 0; count--)
			{
				string name = reader.ReadString();
				this.offsets[name] = reader.ReadInt32();
			}
		}
		stream.Seek(position);
	}

	public Link Find(string name)
	{
		int offset;
		if (this.offsets.TryGetValue(name, out offset))
			return new Link(name, this.stream, offset);
		return null;
	}

	public void Add(Link link)
	{
		// Adding a name again points it at the new block; the older block stays in the stream but
		// is no longer listed.
		this.offsets[link.GetName()] = this.stream.GetPosition();
		this.stream.WriteCompressed(link.GetData(), Dict.CompressionAlgorithm.Zlib);
	}

	public int GetCount()
	{
		return this.offsets.Count;
	}

	public void Finish()
	{
		using (MemoryStream table = new MemoryStream())
		{
			using (BinaryStream writer = new BinaryStream(table))
			{
				writer.WritePackedInt(this.offsets.Count);
				foreach (KeyValuePair<string, int> pair in this.offsets)
				{
					writer.WriteString(pair.Key);
					writer.WriteInt32(pair.Value);
				}
				this.tableOffset = this.stream.GetPosition();
				this.stream.WriteCompressed(table.ToArray(), Dict.CompressionAlgorithm.Zlib);
			}
		}
	}

	void IAttributeWritable.WriteAttributes(IList<AttributeEntry> attributes)
	{
		attributes.Add(new AttributeEntry(1, this.tableOffset));
	}
}
