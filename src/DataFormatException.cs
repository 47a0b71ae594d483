using System;

public class DataFormatException : Exception
{
	public DataFormatException(string message) { throw new NotImplementedException(); }
	public DataFormatException(string message, string path) { throw new NotImplementedException(); }
	public string GetPath() { throw new NotImplementedException(); }
}
