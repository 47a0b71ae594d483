/*
 * Numeric tags for item kinds, set explicitly and with gaps between the values.
 */
using System;

public enum ItemFlag
{
	Header = 1,
	StringTable = 2,
	Records = 16,
	Blocks = 32,
	CharacterIndex = 80,
	StringIndex = 88,
	Links = 112,
	Variant = 114,
	ExtraIndex = 115,
}
