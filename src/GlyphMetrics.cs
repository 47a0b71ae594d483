using System;
using System.Collections.Generic;

public class GlyphMetrics
{
	public bool HasTraditional(int code) { throw new NotImplementedException(); }
	public int[] GetTraditional(int code) { throw new NotImplementedException(); }
	public bool HasSimplified(int code) { throw new NotImplementedException(); }
	public int[] GetSimplified(int code) { throw new NotImplementedException(); }
	public bool HasVariant(int code, CharacterVariant v) { throw new NotImplementedException(); }
	public int[] GetSemanticVariants(int code) { throw new NotImplementedException(); }
	public ICollection<int> hrq(int code, CharacterVariant v) { throw new NotImplementedException(); }
	public bool hrp(int code, CharacterVariant v) { throw new NotImplementedException(); }
	public bool bpb(int a, int b) { throw new NotImplementedException(); }
	public void bpb(BinaryStream reader) { throw new NotImplementedException(); }
}
