using System;

public class SearchOptions
{
	private bool firstFlag;
	private bool secondFlag;
	private bool thirdFlag;
	private bool fourthFlag;
	private byte firstMode;
	private byte secondMode;
	public bool GetFirstFlag() { return this.firstFlag; }
	public void SetFirstFlag(bool v) { this.firstFlag = v; }
	public bool GetSecondFlag() { return this.secondFlag; }
	public void SetSecondFlag(bool v) { this.secondFlag = v; }
	public bool GetThirdFlag() { return this.thirdFlag; }
	public void SetThirdFlag(bool v) { this.thirdFlag = v; }
	public bool GetFourthFlag() { return this.fourthFlag; }
	public void SetFourthFlag(bool v) { this.fourthFlag = v; }
	public byte GetFirstMode() { return this.firstMode; }
	public void SetFirstMode(byte v) { this.firstMode = v; }
	public byte GetSecondMode() { return this.secondMode; }
	public void SetSecondMode(byte v) { this.secondMode = v; }
}
