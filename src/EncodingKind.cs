/*
 * Text encodings by stored number, with UTF-8 as zero.
 */
using System;

public enum EncodingKind
{
	Utf8 = 0,
	Unicode = 1,
	Default = 2,
}
