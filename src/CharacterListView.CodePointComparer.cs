public sealed partial class CharacterListView
{
	internal sealed partial class CodePointComparer
	{
		/// <summary>
		/// Ascending numeric order of two code points.
		/// </summary>
		public static int CompareCodes(int a, int b)
		{
			return a.CompareTo(b);
		}
	}
}
