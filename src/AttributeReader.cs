/*
 * Looks up values in a list of keyed entries. Each getter scans in list order and takes the first
 * entry whose key matches and whose value is of the requested type, so an entry of another type is
 * passed over rather than failing. GetRequired throws DataFormatException when nothing matches,
 * and ChainValues collects every match in order.
 */
using System;
using System.Collections.Generic;

public static class AttributeReader
{
	public static T GetValue<T>(IList<AttributeEntry> list, byte key)
	{
		return GetValueOrDefault(list, key, default(T));
	}

	public static T GetRequired<T>(IList<AttributeEntry> list, byte key)
	{
		foreach (AttributeEntry entry in list)
			if (entry.GetKey() == key && entry.GetValue() is T)
				return (T)entry.GetValue();
		throw new DataFormatException("Missing attribute " + key);
	}

	public static T GetValueOrDefault<T>(IList<AttributeEntry> list, byte key, T defaultValue)
	{
		foreach (AttributeEntry entry in list)
			if (entry.GetKey() == key && entry.GetValue() is T)
				return (T)entry.GetValue();
		return defaultValue;
	}

	public static IList<T> ChainValues<T>(IList<AttributeEntry> list, byte key)
	{
		List<T> values = new List<T>();
		foreach (AttributeEntry entry in list)
			if (entry.GetKey() == key && entry.GetValue() is T)
				values.Add((T)entry.GetValue());
		return values;
	}

	/// <summary>
	/// A null value is left out, so it reads back as absent.
	/// </summary>
	public static void AddValue(ICollection<AttributeEntry> list, byte key, object value)
	{
		if (value != null)
			list.Add(new AttributeEntry(key, value));
	}

	/// <summary>
	/// A null list adds nothing, and null items inside it are dropped by AddValue.
	/// </summary>
	public static void AddValues<T>(ICollection<AttributeEntry> list, byte key, IList<T> values)
	{
		if (values != null)
			foreach (T value in values)
				AddValue(list, key, value);
	}
}
