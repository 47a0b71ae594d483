/*
 * A named, contiguous range of integer ids given by a start and a count. It can say whether an id
 * falls inside it, enumerate its ids in ascending order, and write itself as three numbered
 * attributes. The internal constructor reads attributes 1, 2 and 3 back in the same roles as
 * WriteAttributes writes them, so the two must keep matching numbers.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public partial class IndexRange : IEnumerable<int>, IAttributeWritable
{
	#region Friend Constructors (1) 

	internal IndexRange(IList<AttributeEntry> entries)
		: this(AttributeReader.GetValue<string>(entries, 1), AttributeReader.GetValue<int>(entries, 2), AttributeReader.GetValue<int>(entries, 3))
	{
	}

	#endregion Friend Constructors 

	#region Public Constructors (1) 

	public IndexRange(string name, int start, int count)
	{
		_name = name;
		_start = start;
		// The end is inclusive: start 10 with count 3 gives 12. A count of 0 puts the end one
		// below the start, so Covers is false for every id.
		_end = start + count - 1;
		_count = count;
	}

	#endregion Public Constructors 

	#region Public Properties (3) 

	public int Count
	{
		get
		{
			return _count;
		}
	}

	public string Name
	{
		get
		{
			return _name;
		}
	}

	public int Start
	{
		get
		{
			return _start;
		}
	}

	#endregion Public Properties 

	#region Public Methods (1) 

	public bool Covers(int id)
	{
		return id >= _start && id <= _end;
	}

	#endregion Public Methods 

	#region Friend Methods (1) 

	/// <summary>
	/// Keeps the name but takes a new start and count.
	/// </summary>
	internal IndexRange WithRange(int start, int count)
	{
		return new IndexRange(_name, start, count);
	}

	#endregion Friend Methods 

	#region Explicit Interface Methods (3) 

	void IAttributeWritable.WriteAttributes(IList<AttributeEntry> entries)
	{
		CollectionHelper.AddRange(entries, new AttributeEntry[]
		{
			new AttributeEntry(1, _name),
			new AttributeEntry(2, _start),
			new AttributeEntry(3, _count)
		});
	}

	IEnumerator<int> IEnumerable<int>.GetEnumerator()
	{
		return new IndexEnumerator(this);
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return new IndexEnumerator(this);
	}

	#endregion Explicit Interface Methods 

	#region Private Classes (1) 

	private sealed partial class IndexEnumerator : IEnumerator<int>, IEnumerator, IDisposable
	{
		#region Public Constructors (1) 

		public IndexEnumerator(IndexRange range)
		{
			_first = range.Start;
			// This bound is exclusive, unlike the range's inclusive _end: start 10 with count 3
			// gives 13.
			_end = range.Start + range.Count;
			// Starts one before the first id, so the first MoveNext lands on it.
			_current = _first - 1;
		}

		#endregion Public Constructors 

		#region Public Properties (1) 

		public int Current
		{
			get
			{
				return _current;
			}
		}

		#endregion Public Properties 

		#region Public Methods (3) 

		public void Dispose()
		{
		}

		public bool MoveNext()
		{
			if (++_current < _end)
			{
				return true;
			}
			// Clamps to the bound so that further calls keep returning false without moving past
			// it.
			_current = _end;
			return false;
		}

		public void Reset()
		{
			// Goes back to the position before the first id, the same state the constructor sets.
			_current = _first - 1;
		}

		#endregion Public Methods 
	}

	#endregion Private Classes 
}
