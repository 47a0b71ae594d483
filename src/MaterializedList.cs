/*
 * Copies the source sequence into a list once at construction, so Count and every enumeration read
 * that copy and never re-run the source.
 */
using System.Collections;
using System.Collections.Generic;

public class MaterializedList<T> : IEnumerable<T>
{
	private List<T> items;

	public MaterializedList(IEnumerable<T> items)
	{
		this.items = new List<T>(items);
	}

	public int Count { get { return this.items.Count; } }

	public IEnumerator<T> GetEnumerator() { return this.items.GetEnumerator(); }

	IEnumerator IEnumerable.GetEnumerator() { return this.items.GetEnumerator(); }
}
