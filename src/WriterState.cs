/*
 * Eight numbered states of a writer, from Initial at 0 to Closed at 7.
 */
using System;

internal enum WriterState
{
	Initial = 0,
	Document = 1,
	AttributesStopped = 2,
	AttributesStartValue = 3,
	AttributesEndValue = 4,
	AttributesGetNameValue = 5,
	Cell = 6,
	Closed = 7,
}
