/*
 * Partial classes that adjust a Windows Forms list view: they set its virtual item count, rebuild
 * its groups, route list change notifications and read group ids. Some of these reach private
 * ListView and ListViewGroup members by reflection, and cache the lookup in a field on first use.
 * Helper types also log binding errors to debug output, split a value into its flag parts, and
 * read the per-frame delays of an animated image.
 */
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

	/// <summary>
	/// A negative size or one equal to the current VirtualListSize is ignored. A new size is
	/// written straight into a non-public ListView field, not through the VirtualListSize property.
	/// The native control is told the new count only when a handle exists and the control is not in
	/// design mode.
	/// </summary>
	protected virtual void SetVirtualListSize(int size)
	{
		if (size == VirtualListSize || size < 0)
		{
			return;
		}

		if (virtual_list_size_field == null)
		{
			virtual_list_size_field = typeof(ListView).GetField(StringResolver.ResolveString(1755102887), BindingFlags.NonPublic | BindingFlags.Instance);
			Debug.Assert(virtual_list_size_field != null);
		}
		virtual_list_size_field.SetValue(this, size);

		// With no handle yet, only the stored field changes.
		if (IsHandleCreated && !DesignMode)
		{
			ListViewNative.SetItemCount((ListView)this, size);
		}
	}

	/// <summary>
	/// Native groups and local group state are cleared first, so calling this again rebuilds the
	/// groups instead of adding to them. The assertions expect each group to have no items attached
	/// yet and at least one item counted.
	/// </summary>
	protected override void InsertGroups(IEnumerable<GroupDescriptor> groups)
	{
		ListViewNative.ClearGroups(this);
		ClearGroupState();
		foreach (GroupDescriptor group in groups)
		{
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
		// Only a Debug.Assert, so release builds accept any source without a check.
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
		// Every change is dropped while the owner reports it is updating.
		if (GetOwner().IsUpdating())
		{
			return;
		}
		switch (e.ListChangedType)
		{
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

			// All three property-descriptor change kinds go to the same schema handler.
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
	/// <summary>
	/// With no attached ListViewGroup, returns the stored id. Otherwise reads a non-public property
	/// by reflection, and returns -1 if that value is not an int.
	/// </summary>
	public int GetGroupId()
	{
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

	/// <summary>
	/// Writes a header line, then the source name, the error with its runtime type, and the inner
	/// exception.
	/// </summary>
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

internal sealed partial class FlagsEnumConverter : TypeConverterBase
{
	#region Public Methods (1) 

	/// <summary>
	/// Returns each flag whose bits are all set in the value. For example, a mask of 5 with flags
	/// 1, 2 and 4 gives [1, 4]. A flag of 0 always matches.
	/// </summary>
	public override object ExpandFlags(object value)
	{
		List<long> flags = new List<long>();
		try
		{
			long mask = System.Convert.ToInt64(GetValueConverter().ConvertValue(value));
			foreach (long flag in GetFlagValues())
			{
				if ((flag & mask) == flag)
				{
					flags.Add(flag);
				}
			}
			return flags;
		}
		catch (InvalidCastException ex)
		{
			// If conversion fails, the mask is never read and the returned list is empty.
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
			// For an image that is not animated, the constructor stops here, and the state set by
			// this() stays as it was.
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
						// Each 4-byte group is read low byte first and multiplied by 10. For
						// example, bytes 0A 00 00 00 give 10, which is stored as 100.
						int delay = (item.Value[offset + 3] << 24) + (item.Value[offset + 2] << 16) + (item.Value[offset + 1] << 8) + item.Value[offset];
						_delays.Add(delay * 10);
					}
					// Only the first matching property item is read.
					break;
				}
			}
			// Expects exactly one delay for each time frame.
			Debug.Assert(_delays.Count == _frameCount, StringResolver.ResolveString(1755101254));
		}

		#endregion Public Constructors 
	}
}
