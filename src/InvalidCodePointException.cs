/*
 * An exception that carries only a message and no extra data.
 */
using System;

public class InvalidCodePointException : Exception
{
	public InvalidCodePointException(string message)
		: base(message)
	{
	}
}
