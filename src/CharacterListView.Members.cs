public sealed partial class CharacterListView
{
	internal sealed partial class CodePointComparer
	{
		public static int CompareValues(int a, int b)
		{
			return a.CompareTo(b);
		}

		public static int CompareCodes(int a, int b)
		{
			return CompareValues(a, b);
		}
	}
}
