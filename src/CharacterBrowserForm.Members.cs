/*
 * Gives nested helpers of the character browser their accessors and logic: SearchCriteria checks
 * and matches syllables against chosen index sets, and FilterDebounce searches the stroke box's
 * text once typing stops.
 */
using System;

public partial class CharacterBrowserForm
{
	private sealed partial class SearchCriteria
	{
		public bool IsValid()
		{
			// Needs a body set or a tail set (a null set means any), plus at least one tone and
			// one block.
			return (this.bodyIndices != null || this.tailIndices != null) && this.toneIndices.Length > 0 && this.blocks.Length > 0;
		}

		public bool Matches(SyllableBase syllable)
		{
			// Example: with bodies {2,5}, tails null and tones {1}, a syllable with body 5 and
			// head index 1 matches.
			return (this.bodyIndices == null || Array.IndexOf(this.bodyIndices, (int)syllable.GetBodyIndex()) != -1)
				&& (this.tailIndices == null || Array.IndexOf(this.tailIndices, (int)syllable.GetTailIndex()) != -1)
				&& Array.IndexOf(this.toneIndices, (int)syllable.GetHeadIndex()) != -1;
		}

		public byte GetVariantMode() { return this.variantMode; }

		public void SetVariantMode(byte v) { this.variantMode = v; }

		public Dict.UnihanBlock[] GetBlocks() { return this.blocks; }

		public void SetBlocks(Dict.UnihanBlock[] v) { this.blocks = v; }

		public void SetBodyIndices(int[] v) { this.bodyIndices = v; }

		public void SetTailIndices(int[] v) { this.tailIndices = v; }

		public void SetToneIndices(int[] v) { this.toneIndices = v; }
	}

	private sealed partial class CodePointEntry
	{
		public void SetCodeValue(int v) { this.SetCodePoint(v); }

		public SyllableBase GetSyllable() { return this.syllable; }

		public void SetSyllable(SyllableBase v) { this.syllable = v; }
	}

	private sealed partial class FilterDebounce
	{
		/// <summary>
		/// Each keystroke starts its own timer; only the one whose text is still the box's text searches.
		/// </summary>
		public void OnTick(object sender, EventArgs e)
		{
			// Disposing the timer stops it, so each timer fires at most once.
			this.debounceTimer.Dispose();
			string text = (string)this.debounceTimer.Tag;
			if (text == this.owner.tbxStroke.Text)
			{
				this.owner.ApplySearchText(text);
			}
		}
	}
}
