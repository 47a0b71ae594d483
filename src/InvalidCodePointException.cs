using System;

public class InvalidCodePointException : Exception
{
	public InvalidCodePointException(string message) { throw new NotImplementedException(); }
}
