using System;
using System.IO;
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
		throw new NotImplementedException();
	}

	public void Continue(IntPtr pProtocolData) { throw new NotImplementedException(); }

	public void Abort(int hrReason, uint dwOptions) { throw new NotImplementedException(); }

	public void Terminate(uint dwOptions) { throw new NotImplementedException(); }

	public void Suspend() { throw new NotImplementedException(); }

	public void Resume() { throw new NotImplementedException(); }

	public uint Read(IntPtr pv, uint cb, out uint pcbRead) { throw new NotImplementedException(); }

	public void Seek(long dlibMove, uint dwOrigin, out ulong plibNewPosition) { throw new NotImplementedException(); }

	public void LockRequest(uint dwOptions) { throw new NotImplementedException(); }

	public void UnlockRequest() { throw new NotImplementedException(); }
}
