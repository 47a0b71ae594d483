using System;
using System.Drawing;

/// <summary>
/// A pronunciation system the pronunciation browser works on: its syllable tables, its parser
/// and the name of its syllable groups in the bundled data.
/// </summary>
public abstract class CharacterSource
{
	public abstract string GetTitle();
	public abstract Bitmap GetIconSource();
	public abstract string GetDataName();
	public abstract string[] GetBodies();
	public abstract string[] GetTails();
	public abstract string[] GetTones();
	public abstract SyllableBase GetSyllable(int key);
	public abstract string GetToneText(string tail, int index);
	public abstract bool IsToneMark(char c);
	public abstract SyllableBase ParseSyllable(string text);
}
