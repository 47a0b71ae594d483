using System;
using System.Collections.Generic;

public class CharacterInfo
{
	public static IList<CharacterInfo> GetAll() { throw new NotImplementedException(); }
	public static CharacterInfo FromNumber(int number) { throw new NotImplementedException(); }
	public static int ito() { throw new NotImplementedException(); }
	public int GetNumber() { throw new NotImplementedException(); }
	public object GetSortKey() { throw new NotImplementedException(); }
	public string GetCharacters() { throw new NotImplementedException(); }
	public string GetName() { throw new NotImplementedException(); }
}
