using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;

internal partial class ListViewHost : ItemListView
{
	#region Protected Methods (2) 

	protected virtual void SetVirtualListSize(int size)
	{
		// Negative sizes and unchanged sizes are ignored so no native update is sent.
		if (size == VirtualListSize || size < 0)
		{
			return;
		}

		if (virtual_list_size_field == null)
		{
			virtual_list_size_field = typeof(ListView).GetField(StringResolver.ResolveString(1755102887), BindingFlags.NonPublic | BindingFlags.Instance);
			Debug.Assert(virtual_list_size_field != null);
		}
		// The field is written by reflection, which sets the count without going through the
		// property's own logic.
		virtual_list_size_field.SetValue(this, size);

		// The native item count can be set only once a window handle exists, and never in the
		// designer.
		if (IsHandleCreated && !DesignMode)
		{
			ListViewNative.SetItemCount((ListView)this, size);
		}
	}

	protected override void InsertGroups(IEnumerable<GroupDescriptor> groups)
	{
		// Native groups and stored group state are both cleared before reinsertion so neither
		// holds groups from an earlier pass.
		ListViewNative.ClearGroups(this);
		ClearGroupState();
		foreach (GroupDescriptor group in groups)
		{
			// Each group must arrive with no attached items and at least one counted item.
			Debug.Assert(group.GetGroupItems().Count == 0, StringResolver.ResolveString(1755102857));
			Debug.Assert(group.GetItemCount() > 0, StringResolver.ResolveString(1755103067));
			group.InsertInto(this);
		}
	}

	#endregion Protected Methods 
}

internal class GroupListView : ListViewHost
{
	#region Public Methods (1) 

	public override void ValidateItemSource(ListItemSource source)
	{
		System.Diagnostics.Debug.Assert(source == null, StringResolver.ResolveString(1755102986));
	}

	#endregion Public Methods 
}

internal partial class ListChangeDispatcher : IDisposable
{
	#region Protected Methods (1) 

	protected virtual void OnListChanged(object sender, ListChangedEventArgs e)
	{
		Debug.Assert(sender == (object)GetCurrencyManager());
		// Change notifications are dropped during an update of the owner.
		if (GetOwner().IsUpdating())
		{
			return;
		}
		switch (e.ListChangedType)
		{
			// Change types not listed here are ignored.
			default:
				return;

			case ListChangedType.Reset:
				OnReset(e);
				return;

			case ListChangedType.ItemChanged:
				OnItemChanged(e);
				return;

			case ListChangedType.ItemAdded:
				OnItemAdded(e);
				return;

			case ListChangedType.ItemDeleted:
				OnItemDeleted(e);
				return;

			case ListChangedType.ItemMoved:
				OnItemMoved(e);
				return;

			// Any change to property descriptors is treated as a schema change.
			case ListChangedType.PropertyDescriptorAdded:
			case ListChangedType.PropertyDescriptorDeleted:
			case ListChangedType.PropertyDescriptorChanged:
				OnSchemaChanged(e);
				return;
		}
	}

	#endregion Protected Methods 
}

internal sealed partial class DispatcherOwner : ItemListView
{
	protected ListChangeDispatcher GetDispatcher()
	{
		Debug.Assert(dispatcher != null, StringResolver.ResolveString(1755090636));
		return dispatcher;
	}
}

public sealed partial class GroupDescriptor
{
	public int GetGroupId()
	{
		// Without an attached group the stored ID is returned; with one, the ID is read by
		// reflection.
		if (GetGroup() == null)
		{
			return GetStoredId();
		}
		if (group_id_property == null)
		{
			group_id_property = typeof(ListViewGroup).GetProperty(StringResolver.ResolveString(1755069711), BindingFlags.NonPublic | BindingFlags.Instance);
			Debug.Assert(group_id_property != null);
		}
		int? id = group_id_property.GetValue(GetGroup(), null) as int?;
		// A missing or non-integer value is reported as -1.
		if (!id.HasValue)
		{
			return -1;
		}
		return id.Value;
	}
}

internal sealed class ExceptionLogger
{
	#region Private Methods (1) 

	private void PrintStackTrace(BindingException exception)
	{
		System.Diagnostics.Debug.WriteLine(StringResolver.ResolveString(1755090598));
		System.Diagnostics.Debug.WriteLine(
			string.Format(StringResolver.ResolveString(1755090568),
				exception.GetSource().GetName()));
		System.Diagnostics.Debug.WriteLine(
			string.Format(StringResolver.ResolveString(1755090580),
			exception.GetError(),
			exception.GetError().GetType()));
		System.Diagnostics.Debug.WriteLine(
			String.Format(StringResolver.ResolveString(1755090804),
			exception.InnerException));
	}

	#endregion Private Methods 
}

#region Helper Classes

public partial class IndexRange : IEnumerable<int>, IAttributeWritable
{
	#region Friend Constructors (1) 

	/// <summary>
	/// Entry keys 1, 2 and 3 must match those written in WriteAttributes, which stores the count
	/// rather than the end.
	/// </summary>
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
		// The end is inclusive; start 100 with count 5 covers 100 through 104, and a count of 0
		// gives an end below the start so Covers matches nothing.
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
			// Unlike the range's inclusive end, this end is exclusive: start 100, count 5 stops
			// before 105.
			_end = range.Start + range.Count;
			// Starts one below the first ID so the first MoveNext lands on it.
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
			// Clamping keeps Current at the end and stops further MoveNext calls from counting
			// past it.
			_current = _end;
			return false;
		}

		public void Reset()
		{
			_current = _first - 1;
		}

		#endregion Public Methods 
	}

	#endregion Private Classes 
}

internal static partial class RangeTypes
{
	private sealed partial class BitFlagRange : IndexRange, IValueStorage<bool>
	{
		#region Public Constructors (4) 

		public BitFlagRange(string name, int start, int count)
			: base(name, start, count)
		{
			_bits = new BitArray(count);
		}

		/// <summary>
		/// Each byte holds eight flags, so the range spans data.Length * 8 IDs; 3 bytes give a
		/// count of 24.
		/// </summary>
		public BitFlagRange(string name, int start, byte[] data)
			: base(name, start, data.Length << 3)
		{
			_bits = new BitArray(data);

			foreach (var value in data)
			{
				if (value == 0)
				{
					continue;
				}

				// The table gives the set-bit count of one byte.
				SetNonZeroCount(GetNonZeroCount() + _bitCounts[value]);
			}
		}

		public BitFlagRange(IndexRange range)
			: this(range.Name, range.Start, range.Count)
		{
		}

		static BitFlagRange()
		{
			_bitCounts = CreateBitCountTable();
		}

		#endregion Public Constructors 
	}

	private sealed partial class ByteFlagRange : IndexRange, IValueStorage<byte>
	{
		#region Public Constructors (3) 

		public ByteFlagRange(string name, int start, int count)
			: base(name, start, count)
		{
			_values = new byte[count];
		}

		public ByteFlagRange(string name, int start, byte[] data)
			: base(name, start, data.Length)
		{
			_values = new byte[Count];
			// Only bytes above zero count toward the non-zero total.
			for (int i = Count - 1; i >= 0; i--)
			{
				_values[i] = data[i];
				if (data[i] > 0)
				{
					SetNonZeroCount(GetNonZeroCount() + 1);
				}
			}
		}

		public ByteFlagRange(IndexRange range)
			: this(range.Name, range.Start, range.Count)
		{
		}

		#endregion Public Constructors 
	}

	private sealed partial class ShortFlagRange : IndexRange, IValueStorage<short>
	{
		#region Public Constructors (3) 

		public ShortFlagRange(string name, int start, int count)
			: base(name, start, count)
		{
			// Two bytes back each ID, so count 10 allocates 20 bytes.
			_values = new byte[count << 1];
		}

		public ShortFlagRange(string name, int start, byte[] data)
			: base(name, start, data.Length >> 1)
		{
			_values = new byte[Count << 1];
			// Two bytes back each ID; an ID counts toward the non-zero total when either is set.
			for (int i = Count - 1; i >= 0; i--)
			{
				_values[i << 1] = data[i << 1];
				_values[(i << 1) + 1] = data[(i << 1) + 1];
				if (data[i << 1] > 0 || data[(i << 1) + 1] > 0)
				{
					SetNonZeroCount(GetNonZeroCount() + 1);
				}
			}
		}

		public ShortFlagRange(IndexRange range)
			: this(range.Name, range.Start, range.Count)
		{
		}

		#endregion Public Constructors 
	}
}

internal sealed partial class FlagsEnumConverter : TypeConverterBase
{
	#region Public Methods (1) 

	public override object ExpandFlags(object value)
	{
		List<long> flags = new List<long>();
		try
		{
			// The value is converted to a 64-bit mask before being tested against each flag.
			long mask = System.Convert.ToInt64(GetValueConverter().ConvertValue(value));
			foreach (long flag in GetFlagValues())
			{
				// A flag counts only when all of its bits are set in the mask, so a zero flag
				// always matches.
				if ((flag & mask) == flag)
				{
					flags.Add(flag);
				}
			}
			return flags;
		}
		catch (InvalidCastException ex)
		{
			System.Diagnostics.Debug.Write(ex);
			return flags;
		}
		catch (FormatException ex)
		{
			System.Diagnostics.Debug.Write(ex);
			return flags;
		}
	}

	#endregion Public Methods 
}

#endregion Helper Classes

internal partial class AnimatedGifView : ImageHostBase
{
	internal sealed partial class FrameDelayReader
	{
		#region Public Constructors (1) 

		public FrameDelayReader(Image image)
			: this()
		{
			// Non-animated images leave the reader without an image, frame count or delays.
			if (!IsAnimated(image))
			{
				return;
			}
			_image = image;
			_frameCount = _image.GetFrameCount(FrameDimension.Time);
			foreach (PropertyItem item in _image.PropertyItems)
			{
				if (item.Id == 0x5100)
				{
					for (int offset = 0; offset < item.Len; offset += 4)
					{
						// Each delay is a 4-byte little-endian value in hundredths of a second,
						// one per frame; multiplying by 10 gives milliseconds, so bytes 05 00 00
						// 00 become 50 ms.
						int delay = (item.Value[offset + 3] << 24) + (item.Value[offset + 2] << 16) + (item.Value[offset + 1] << 8) + item.Value[offset];
						_delays.Add(delay * 10);
					}
					break;
				}
			}
			// Holds only when the delay property has one 4-byte entry per time frame; images
			// without the property leave the list empty.
			Debug.Assert(_delays.Count == _frameCount, StringResolver.ResolveString(1755101254));
		}

		#endregion Public Constructors 
	}
}
