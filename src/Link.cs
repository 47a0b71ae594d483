using System;
using System.IO;

public class Link
{
	public Stream GetAppendix() { throw new NotImplementedException(); }
	public byte[] hzj() { throw new NotImplementedException(); }
	public Stream hzk() { throw new NotImplementedException(); }
}
