/*
 * Six separate on/off switches for text conversion in search, all false until set; BlockSource
 * stores each one as an attribute of the search element.
 */
using System;

public class ConversionOptions
{
	private bool removeZhuyin;
	private bool tradChinese;
	private bool canonChinese;
	private bool removeBujian;
	private bool svTone;
	private bool simplified;
	public bool RemoveZhuyin() { return this.removeZhuyin; }
	public void SetRemoveZhuyin(bool v) { this.removeZhuyin = v; }
	public bool TradChinese() { return this.tradChinese; }
	public void SetTradChinese(bool v) { this.tradChinese = v; }
	public bool CanonChinese() { return this.canonChinese; }
	public void SetCanonChinese(bool v) { this.canonChinese = v; }
	public bool RemoveBujian() { return this.removeBujian; }
	public void SetRemoveBujian(bool v) { this.removeBujian = v; }
	public bool SVTone() { return this.svTone; }
	public void SetSVTone(bool v) { this.svTone = v; }
	public bool Simplified() { return this.simplified; }
	public void SetSimplified(bool v) { this.simplified = v; }
}
