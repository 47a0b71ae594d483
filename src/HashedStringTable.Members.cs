sealed partial class HashedStringTable
{
	partial struct CodePointCount
	{
		public int GetCode() { return code; }

		/// <summary>
		/// The count is stored in the field named value.
		/// </summary>
		public int GetCount() { return value; }
	}
}
