/*
 * Small predicates and accessors for a character browser's search. Criteria are valid only with a
 * positive block index and at least one block filter. Each matcher casts the item to
 * CharacterInfo, so an item of another type throws InvalidCastException. The three matchers
 * compare the item's sort key to a stroke count, look for the search text in its name ignoring
 * case, and test its number against the radical byte of a filter's main or variant codes.
 */
using System;

public sealed partial class AnnotatedCharacterBrowser
{
	sealed partial class SearchCriteria
	{
		public bool IsValid() { return this.blockIndex > 0 && this.blockFilters.Length > 0; }
	}

	sealed partial class ResultItem
	{
		public void SetStrokeCount(int v) { this.strokeCount = v; }

		public int GetStrokeCount() { return this.strokeCount; }
	}

	sealed partial class SearchTerm
	{
		public bool MatchesStrokeCount(object item) { return Convert.ToInt32(((CharacterInfo)item).GetSortKey()) == this.strokeCountValue; }

		public bool MatchesText(object item) { return ((CharacterInfo)item).GetName().IndexOf(this.searchText, StringComparison.OrdinalIgnoreCase) != -1; }
	}

	sealed partial class FilterState
	{
		/// <summary>
		/// A radical-stroke code holds the radical number in its high byte.
		/// </summary>
		public bool Matches(object item)
		{
			int radical = ((CharacterInfo)item).GetNumber();
			// For example, a filter code of 0xD603 matches an item numbered 214. A null Code is
			// passed over and only the Variants are tried.
			if (this.filter.Code != null && this.filter.Code.ToValue() >> 8 == radical)
			{
				return true;
			}
			if (this.filter.Variants != null)
			{
				foreach (GlyphCode code in this.filter.Variants)
				{
					if (code.ToValue() >> 8 == radical)
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
