using System;
using System.IO;

/// <summary>
/// A named file embedded in a dictionary file. A link to add holds its bytes; a link found in an
/// opened file reads them from its block when asked.
/// </summary>
public class Link
{
	private string name;
	private byte[] data;
	private BinaryStream stream;
	private int offset;

	public Link(string name, byte[] data)
	{
		this.name = name;
		this.data = data;
	}

	internal Link(string name, BinaryStream stream, int offset)
	{
		this.name = name;
		this.stream = stream;
		this.offset = offset;
	}

	public string GetName() { return this.name; }

	public Stream OpenRead()
	{
		return new MemoryStream(GetData(), false);
	}

	public byte[] GetData()
	{
		if (this.data == null)
		{
			this.stream.Seek(this.offset);
			return this.stream.ReadBytes();
		}
		return this.data;
	}
}
