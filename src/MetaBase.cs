/*
 * Abstract base whose only member is a public RecordWriter field.
 */
using System;

public abstract class MetaBase
{
	public RecordWriter attributes;
}
