/*
 * Bit flags, so values combine: IsTraditional | IsFormal gives 3.
 */
using System;

[Flags]
public enum NumberFormatOptions
{
	IsTraditional = 1,
	IsFormal = 2,
	ShowWithFullwidthZero = 4,
	ShowWithCardinals = 8,
}
