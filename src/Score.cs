using System;

public class Score
{
	public Score(int value) { throw new NotImplementedException(); }
	public Score Increase() { throw new NotImplementedException(); }
}
