/*
 * Serves the bytes that a subclass writes into OutputStream to a caller through Read and Seek. The
 * lifecycle and lock calls do nothing.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using EmbededProtocol.Protocol;

public abstract class XmlProtocolHandler
{
	private MemoryStream outputStream = new MemoryStream();

	protected MemoryStream OutputStream
	{
		get { return this.outputStream; }
	}

	protected IHttpNegotiate EmbededSink(IInternetProtocolSink sink)
	{
		return (IHttpNegotiate)sink;
	}

	public void Continue(IntPtr pProtocolData) { }

	public void Abort(int hrReason, uint dwOptions) { }

	public void Terminate(uint dwOptions) { }

	public void Suspend() { }

	public void Resume() { }

	public uint Read(IntPtr pv, uint cb, out uint pcbRead)
	{
		byte[] buffer = new byte[cb];
		int count = this.outputStream.Read(buffer, 0, buffer.Length);
		Marshal.Copy(buffer, 0, pv, count);
		pcbRead = (uint)count;
		// S_FALSE marks the end: with 10 bytes and cb set to 4, three calls return 4, 4 and 2
		// bytes, and only the third returns S_FALSE.
		return this.outputStream.Position < this.outputStream.Length ? HRESULT.S_OK : HRESULT.S_FALSE;
	}

	public void Seek(long dlibMove, uint dwOrigin, out ulong plibNewPosition)
	{
		// The origin is cast directly to SeekOrigin: 0 seeks from the start, 1 from the current
		// position and 2 from the end.
		plibNewPosition = (ulong)this.outputStream.Seek(dlibMove, (SeekOrigin)dwOrigin);
	}

	public void LockRequest(uint dwOptions) { }

	public void UnlockRequest() { }
}
