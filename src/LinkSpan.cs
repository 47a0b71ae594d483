/*
 * Pairs a text with a list of block ids and returns both as they were given.
 */
using System.Collections.Generic;

public class LinkSpan
{
	private string text;
	private IList<int> blockIds;

	public LinkSpan(string text, IList<int> blockIds)
	{
		this.text = text;
		this.blockIds = blockIds;
	}

	public string GetText() { return this.text; }

	public IList<int> GetBlockIds() { return this.blockIds; }
}
