/*
 * Fields of IndexRange and its enumerator. The non-generic Current boxes the current index.
 */
using System.Collections;

public partial class IndexRange
{
	private string _name;
	private int _start;
	private int _end;
	private int _count;

	private sealed partial class IndexEnumerator
	{
		private int _first;
		private int _end;
		private int _current;

		object IEnumerator.Current
		{
			get { return _current; }
		}
	}
}
