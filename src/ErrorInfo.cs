using System;

public class ErrorInfo
{
	public string gjx() { throw new NotImplementedException(); }
}
