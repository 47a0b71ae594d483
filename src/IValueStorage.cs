/*
 * Stores values for a range of code points. FilterOption checks Covers before calling Get or Set.
 */
using System;

public interface IValueStorage<T>
{
	string Name { get; }
	int Start { get; }
	int GetCount();
	byte[] GetData(bool compact);
	bool Covers(int codePoint);
	T Get(int codePoint);
	void Set(int codePoint, T value);
}
