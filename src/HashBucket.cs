/*
 * Collects strings that share a bucket: the first is given at construction, and later ones are
 * appended in order.
 */
using System.Collections.Generic;

internal class HashBucket
{
	private List<string> items = new List<string>();

	public HashBucket(string first)
	{
		this.items.Add(first);
	}

	public void AddDuplication(string s) { this.items.Add(s); }

	public IList<string> GetItems() { return this.items; }
}
