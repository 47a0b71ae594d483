/*
 * An exception for unreadable data that can carry the path of the failing file.
 */
using System;

public class DataFormatException : Exception
{
	private string path;

	public DataFormatException(string message)
		: base(message)
	{
	}

	public DataFormatException(string message, string path)
		: base(message)
	{
		this.path = path;
	}

	public string GetPath() { return this.path; }
}
