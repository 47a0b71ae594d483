/*
 * Turns any value into its display text through Convert.ToString.
 */
using System;

public sealed partial class DetailsForm
{
	private sealed partial class DetailsState
	{
		public string FormatName(object value) { return Convert.ToString(value); }
	}
}
