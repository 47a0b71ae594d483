using System;
using System.Collections.Generic;

public static class CollectionHelper
{
	public static void AddRange<T>(ICollection<T> target, IEnumerable<T> items) { throw new NotImplementedException(); }
	public static void AddItems<T>(ICollection<T> target, IEnumerable<T> items) { throw new NotImplementedException(); }
	public static void AddAll<T>(ICollection<T> target, IEnumerable<T> items) { throw new NotImplementedException(); }
	public static void Add<T>(ICollection<T> target, IEnumerable<T> items) { throw new NotImplementedException(); }
	public static void Add<T>(ref T[] array, T item) { throw new NotImplementedException(); }
	public static bool HasItems<T>(ICollection<T> items) { return items != null && items.Count > 0; }
	public static bool IsNotNullOrEmpty<T>(ICollection<T> items) { throw new NotImplementedException(); }
	public static T GetFirst<T>(IEnumerable<T> items) { throw new NotImplementedException(); }
	public static T FirstItem<T>(IEnumerable<T> items) { foreach (T item in items) return item; return default(T); }
	public static ICollection<T> FilterList<T>(ICollection<T> items, Predicate<T> match) { throw new NotImplementedException(); }
	public static T FindByName<T>(IEnumerable<T> items, string name) { throw new NotImplementedException(); }
	public static bool dxi<T>(ICollection<T> items) { throw new NotImplementedException(); }
	public static void dxj<T>(ICollection<T> target, IEnumerable<T> items) { throw new NotImplementedException(); }
	public static void dxk<T>(ICollection<T> target, IEnumerable<T> items) { throw new NotImplementedException(); }
}
