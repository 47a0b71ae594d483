using System;

public interface IValueStorage<T>
{
	string Name { get; }
	int Start { get; }
	int GetCount();
	byte[] GetData(bool compact);
}
