using System;
using System.Collections.Generic;

public static class AttributeReader
{
	public static T GetValue<T>(IList<AttributeEntry> list, byte key) { throw new NotImplementedException(); }
	public static T Read<T>(IList<AttributeEntry> list, byte key) { throw new NotImplementedException(); }
	public static T Find<T>(IList<AttributeEntry> list, byte key) { throw new NotImplementedException(); }
	public static T GetRequired<T>(IList<AttributeEntry> list, byte key) { throw new NotImplementedException(); }
	public static T GetValueOrDefault<T>(IList<AttributeEntry> list, byte key, T defaultValue) { throw new NotImplementedException(); }
	public static T GetOrDefault<T>(IList<AttributeEntry> list, byte key, T defaultValue) { throw new NotImplementedException(); }
	public static IList<T> ChainValues<T>(IList<AttributeEntry> list, byte key) { throw new NotImplementedException(); }
	public static void AddValue(ICollection<AttributeEntry> list, byte key, object value) { throw new NotImplementedException(); }
	public static void SetValue(ICollection<AttributeEntry> list, byte key, object value) { throw new NotImplementedException(); }
	public static void Write(ICollection<AttributeEntry> list, byte key, object value) { throw new NotImplementedException(); }
	public static T bmv<T>(IList<AttributeEntry> list, byte key) { throw new NotImplementedException(); }
	public static void bmv(ICollection<AttributeEntry> list, byte key, object value) { throw new NotImplementedException(); }
	public static T bmw<T>(IList<AttributeEntry> list, byte key, T defaultValue) { throw new NotImplementedException(); }
	public static IList<T> bmx<T>(IList<AttributeEntry> list, byte key) { throw new NotImplementedException(); }
	public static void bmy<T>(ICollection<AttributeEntry> list, byte key, IList<T> values) { throw new NotImplementedException(); }
}
