using System;

public class ValueHolder
{
	public object GetValue() { throw new NotImplementedException(); }
}
