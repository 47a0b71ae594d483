// Does the URL moniker host's part for the resource protocol, and no more: creates the handler the way
// the host would (by its class, here through reflection in place of CoCreateInstance), starts it on a URL
// with a minimal sink, and reads what it serves.
// Usage: ProtocolExample <dictionary file> <url, e.g. x:name/ or x:name/file.png> [output file]
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using EmbededProtocol.Protocol;

static class Program
{
    sealed class Sink : IInternetProtocolSink, IHttpNegotiate
    {
        public void Switch(IntPtr pProtocolData) { }
        public void ReportProgress(uint ulStatusCode, string szStatusText) { }
        public void ReportData(BSCF grfBSCF, uint ulProgress, uint ulProgressMax) { }
        public void ReportResult(int hrResult, uint dwError, string szResult) { }
        public int BeginningTransaction(string szURL, string szHeaders, uint dwReserved, out string pszAdditionalHeaders) { pszAdditionalHeaders = null; return 0; }
        public int OnResponse(uint dwResponseCode, string szResponseHeaders, string szRequestHeaders, out string pszAdditionalRequestHeaders)
        {
            Console.Error.Write(szResponseHeaders);
            pszAdditionalRequestHeaders = null;
            return 0;
        }
    }

    static void Main(string[] args)
    {
        BlockSource source = new BlockSource(Path.Combine(Path.GetTempPath(), "protocol-example.xml"), new List<DataFormatException>());
        source.GetContexts().AddFile(args[0]);
        Type type = typeof(TokenResolver).Assembly.GetType("ResourceProtocol");
        type.GetMethod("SetPackageSource").Invoke(null, new object[] { new TokenResolver(source) });
        IInternetProtocol protocol = (IInternetProtocol)Activator.CreateInstance(type);
        protocol.Start(args[1], new Sink(), null, 0, 0);
        using (Stream output = args.Length > 2 ? File.Create(args[2]) : Console.OpenStandardOutput())
        {
            IntPtr buffer = Marshal.AllocHGlobal(4096);
            uint read, hr;
            do
            {
                hr = protocol.Read(buffer, 4096, out read);
                byte[] part = new byte[read];
                Marshal.Copy(buffer, part, 0, (int)read);
                output.Write(part, 0, part.Length);
            } while (hr == HRESULT.S_OK);
            Marshal.FreeHGlobal(buffer);
        }
    }
}
