/// <summary>
/// The rank of a found word; a word found again in another dictionary goes one higher.
/// </summary>
public class Score
{
	private int value;

	public Score(int value) { this.value = value; }

	public Score Increase() { return new Score(this.value + 1); }

	public int GetValue() { return this.value; }
}
