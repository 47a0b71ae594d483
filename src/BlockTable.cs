using System;

public class BlockTable
{
	public int[] GetCharacters(int strokes) { throw new NotImplementedException(); }
	public int GetCharacterCount() { throw new NotImplementedException(); }
	public void fln(int key, int value) { throw new NotImplementedException(); }
}
