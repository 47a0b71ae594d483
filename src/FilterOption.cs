using System;

public class FilterOption<T> where T : struct
{
	public FilterOption(string name, IValueStorage<T>[] items) { throw new NotImplementedException(); }
	public string GetName() { throw new NotImplementedException(); }
	public string GetCaption() { throw new NotImplementedException(); }
	public string GetText() { throw new NotImplementedException(); }
	public string Description() { throw new NotImplementedException(); }
	public object GetValue() { throw new NotImplementedException(); }
	public IValueStorage<T>[] GetItems() { throw new NotImplementedException(); }
	public bool Matches(int codePoint) { throw new NotImplementedException(); }
	public void Set(int codePoint, T value) { throw new NotImplementedException(); }
	public int Count { get { throw new NotImplementedException(); } }
}
