/*
 * Plain holder of search switches, for anchoring the match at the start or end and for including
 * variants and semantic variants, plus a minimum and maximum length. All start false or zero, and
 * the setters store values as given.
 */
using System;

public class SearchOptions
{
	private bool matchStart;
	private bool matchEnd;
	private bool useVariants;
	private bool useSemanticVariants;
	/// <summary>
	/// The lengths are bytes, so 0 to 255; a caller with a larger value must narrow it first.
	/// </summary>
	private byte minLength;
	private byte maxLength;
	public bool GetMatchStart() { return this.matchStart; }
	public void SetMatchStart(bool v) { this.matchStart = v; }
	public bool GetMatchEnd() { return this.matchEnd; }
	public void SetMatchEnd(bool v) { this.matchEnd = v; }
	public bool GetUseVariants() { return this.useVariants; }
	public void SetUseVariants(bool v) { this.useVariants = v; }
	public bool GetUseSemanticVariants() { return this.useSemanticVariants; }
	public void SetUseSemanticVariants(bool v) { this.useSemanticVariants = v; }
	public byte GetMinLength() { return this.minLength; }
	public void SetMinLength(byte v) { this.minLength = v; }
	public byte GetMaxLength() { return this.maxLength; }
	public void SetMaxLength(byte v) { this.maxLength = v; }
}
