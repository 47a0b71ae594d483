using System;
using System.Drawing;

public abstract class CharacterSource
{
	public string GetTitle() { throw new NotImplementedException(); }
	public Bitmap GetIconSource() { throw new NotImplementedException(); }
	public string GetDataName() { throw new NotImplementedException(); }
	public string[] GetBodies() { throw new NotImplementedException(); }
	public string[] GetTails() { throw new NotImplementedException(); }
	public string[] GetTones() { throw new NotImplementedException(); }
	public SyllableBase GetSyllable(int key) { throw new NotImplementedException(); }
	public string GetToneText(string tail, int index) { throw new NotImplementedException(); }
	public bool IsToneMark(char c) { throw new NotImplementedException(); }
	public SyllableBase ParseSyllable(string text) { throw new NotImplementedException(); }
}
