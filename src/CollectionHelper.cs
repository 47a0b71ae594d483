/*
 * Small generic helpers that grow, test, filter and search collections.
 */
using System;
using System.Collections.Generic;

public static class CollectionHelper
{
	public static void AddRange<T>(ICollection<T> target, IEnumerable<T> items)
	{
		foreach (T item in items)
			target.Add(item);
	}

	public static void Add<T>(ref T[] array, T item)
	{
		// Copies the array into one a slot longer on every call; a null array becomes a one-item
		// array.
		Array.Resize(ref array, array == null ? 1 : array.Length + 1);
		array[array.Length - 1] = item;
	}

	public static bool HasItems<T>(ICollection<T> items)
	{
		return items != null && items.Count > 0;
	}

	public static T GetFirst<T>(IEnumerable<T> items)
	{
		foreach (T item in items)
			return item;
		// Empty input gives default(T), which cannot be told apart from a first item that is null.
		return default(T);
	}

	public static ICollection<T> FilterList<T>(ICollection<T> items, Predicate<T> match)
	{
		List<T> result = new List<T>();
		foreach (T item in items)
			if (match(item))
				result.Add(item);
		return result;
	}

	/// <summary>
	/// Matches meta entries by their entry name, the one kind its callers search.
	/// </summary>
	public static T FindByName<T>(IEnumerable<T> items, string name)
	{
		foreach (T item in items)
		{
			// Items that are not a MetaEntry are passed over; when nothing matches, the result is
			// default(T).
			MetaEntry entry = item as MetaEntry;
			if (entry != null && entry.GetEntryName() == name)
				return item;
		}
		return default(T);
	}
}
