/*
 * Returns a type's full name, namespace included.
 */
using System;

public static class DocumentName
{
	public static string GetFullName(Type t) { return t.FullName; }
}
