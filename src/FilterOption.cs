using System;
using System.Collections.Generic;

/// <summary>
/// A named set of values by code point, kept in one storage per block.
/// </summary>
public class FilterOption<T> where T : struct
{
	private string name;
	private IValueStorage<T>[] items;

	public FilterOption(string name, IValueStorage<T>[] items)
	{
		this.name = name;
		this.items = items;
	}

	public string GetName() { return this.name; }

	public IValueStorage<T>[] GetItems() { return this.items; }

	public bool Matches(int codePoint)
	{
		foreach (IValueStorage<T> item in this.items)
			if (item.Covers(codePoint))
				return !EqualityComparer<T>.Default.Equals(item.Get(codePoint), default(T));
		return false;
	}

	public void Set(int codePoint, T value)
	{
		foreach (IValueStorage<T> item in this.items)
			if (item.Covers(codePoint))
				item.Set(codePoint, value);
	}

	/// <summary>
	/// The number of code points with a value.
	/// </summary>
	public int Count
	{
		get
		{
			int count = 0;
			foreach (IValueStorage<T> item in this.items)
				count += item.GetCount();
			return count;
		}
	}
}
