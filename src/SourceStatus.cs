/*
 * Holds a single ready flag, false until SetReady(true) is called.
 */
using System;

public class SourceStatus
{
	private bool ready;
	public bool IsReady() { return this.ready; }
	public void SetReady(bool v) { this.ready = v; }
}
