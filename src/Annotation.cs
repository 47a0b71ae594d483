using System;

public class Annotation
{
	public string Validate(string line) { throw new NotImplementedException(); }
}
