/*
 * Holds one character's stroke count, its radical-stroke codes and two sets of readings.
 */
using System;

public class BlockFilter
{
	public byte StrokeCount;
	public GlyphCode Code;
	public GlyphCode[] Variants;
	public SyllableBase[] Readings;
	public SyllableBase[] AltReadings;
}
