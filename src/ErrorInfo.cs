/*
 * A type for error details that holds no fields.
 */
using System;

public class ErrorInfo
{
	public string GetDetails() { throw new NotImplementedException(); }
}
