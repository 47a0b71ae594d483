using System;

public sealed partial class AnnotatedCharacterBrowser
{
	sealed partial class SearchCriteria
	{
		public bool IsValid() { throw new NotImplementedException(); }
	}

	sealed partial class ResultItem
	{
		public void SetStrokeCount(int v) { this.strokeCount = v; }

		public int GetStrokeCount() { return this.strokeCount; }
	}

	sealed partial class SearchTerm
	{
		public bool MatchesStrokeCount(object item) { throw new NotImplementedException(); }

		public bool MatchesText(object item) { throw new NotImplementedException(); }
	}

	sealed partial class FilterState
	{
		public bool Matches(object item) { throw new NotImplementedException(); }
	}
}
