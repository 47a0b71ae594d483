/*
 * Reads and writes an object's state through a BinaryStream.
 */
using System;

internal interface IBinarySerializable
{
	void Read(BinaryStream stream);
	void Write(BinaryStream stream);
}
