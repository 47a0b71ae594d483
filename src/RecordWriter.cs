/*
 * Reads and writes the attribute list against a BinaryStream, with ReadFrom and WriteTo as mirror
 * images that both recurse for nested lists. WriteTo picks the type byte from each value's runtime
 * type, turning objects that write their own attributes into a nested list first.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// An attribute list and its binary form: a packed count, then per entry the key byte, a type byte
/// and the value. Writable objects and entry lists are written as nested lists and read back as
/// RecordWriter.
/// </summary>
public class RecordWriter : List<AttributeEntry>
{
	/// <summary>
	/// Type bytes start at 1, so a type byte of 0 is rejected as unknown by ReadFrom.
	/// </summary>
	private enum ValueType { String = 1, Int, Bool, Bytes, IntList, Nested }

	public void ReadFrom(BinaryStream reader)
	{
		for (int count = reader.ReadPackedInt(); count > 0; count--)
		{
			byte key = (byte)reader.ReadInt(1);
			object value;
			switch ((ValueType)reader.ReadInt(1))
			{
				case ValueType.String: value = reader.ReadString(); break;
				case ValueType.Int: value = reader.ReadInt(4); break;
				// Any non-zero byte reads as true.
				case ValueType.Bool: value = reader.ReadInt(1) != 0; break;
				case ValueType.Bytes:
					value = reader.ReadBytes();
					break;
				case ValueType.IntList: value = reader.ReadList(); break;
				case ValueType.Nested:
					{
						RecordWriter nested = new RecordWriter();
						nested.ReadFrom(reader);
						value = nested;
						break;
					}
				// Entries read before the bad one stay in the list, and the stream is left partway
				// through that entry.
				default: throw new DataFormatException("Unknown attribute type");
			}
			Add(new AttributeEntry(key, value));
		}
	}

	public void WriteTo(BinaryStream writer)
	{
		writer.WritePackedInt(Count);
		foreach (AttributeEntry entry in this)
		{
			writer.WriteInt(entry.GetKey(), 1);
			object value = entry.GetValue();
			// Converted before the type tests, so such a value is written through the Nested
			// branch.
			IAttributeWritable writable = value as IAttributeWritable;
			if (writable != null)
			{
				RecordWriter nested = new RecordWriter();
				writable.WriteAttributes(nested);
				value = nested;
			}
			// The tests run in this order, and a value is written by the first type it matches.
			if (value is string)
			{
				writer.WriteInt((int)ValueType.String, 1);
				writer.WriteString((string)value);
			}
			else if (value is int)
			{
				writer.WriteInt((int)ValueType.Int, 1);
				writer.WriteInt((int)value, 4);
			}
			else if (value is bool)
			{
				writer.WriteInt((int)ValueType.Bool, 1);
				writer.WriteInt((bool)value ? 1 : 0, 1);
			}
			else if (value is byte[])
			{
				writer.WriteInt((int)ValueType.Bytes, 1);
				writer.WriteCompressed((byte[])value, Dict.CompressionAlgorithm.None);
			}
			else if (value is IList<int>)
			{
				writer.WriteInt((int)ValueType.IntList, 1);
				writer.WriteList((IList<int>)value);
			}
			else if (value is IEnumerable<AttributeEntry>)
			{
				writer.WriteInt((int)ValueType.Nested, 1);
				// An existing RecordWriter is written directly; any other entry sequence is copied
				// into a new one first.
				RecordWriter nested = value as RecordWriter;
				if (nested == null)
				{
					nested = new RecordWriter();
					nested.AddRange((IEnumerable<AttributeEntry>)value);
				}
				nested.WriteTo(writer);
			}
			else
				throw new ArgumentException("Unsupported attribute value " + value.GetType());
		}
	}
}
