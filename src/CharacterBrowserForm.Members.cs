using System;

public partial class CharacterBrowserForm
{
	private sealed partial class SearchCriteria
	{
		public bool IsValid() { throw new NotImplementedException(); }

		public bool Matches(SyllableBase syllable) { throw new NotImplementedException(); }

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
		public void SetCodeValue(int v) { this.codeValue = v; }

		public SyllableBase GetSyllable() { return this.syllable; }

		public void SetSyllable(SyllableBase v) { this.syllable = v; }
	}

	private sealed partial class FilterDebounce
	{
		public void OnTick(object sender, EventArgs e) { throw new NotImplementedException(); }
	}
}
