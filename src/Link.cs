using System;
using System.IO;

public class Link
{
	private string name;
	private byte[] data;

	public Link(string name, byte[] data)
	{
		this.name = name;
		this.data = data;
	}

	public Stream GetAppendix() { throw new NotImplementedException(); }
	public byte[] hzj() { throw new NotImplementedException(); }
	public Stream hzk() { throw new NotImplementedException(); }
}
