/*
 * Five sort modes valued 0 to 4; the default value of the enum is Standard.
 */
using System;

public enum SortMode
{
	Standard = 0,
	Small = 1,
	Smaller = 2,
	Large = 3,
	Larger = 4,
}
