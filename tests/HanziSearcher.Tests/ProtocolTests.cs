/*
 * Calls ResourceProtocol the way its host would, through the IInternetProtocol interface. Sink
 * keeps the response headers passed to OnResponse and the total size from ReportData. The
 * constructor writes a test dictionary, registers its file in a BlockSource and installs a
 * TokenResolver over that source through a static call, so every handler created later uses it.
 * Serve starts a handler on a URL, reads in 3-byte pieces until Read stops returning S_OK, and
 * checks that the reported total equals the bytes read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using EmbededProtocol.Protocol;
using Xunit;

public class ProtocolTests : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "rp-" + Guid.NewGuid().ToString("N"));

    // The host's side: a sink that is also the HTTP negotiation the handler reports its headers to.
    sealed class Sink : IInternetProtocolSink, IHttpNegotiate
    {
        public string Headers;
        /// <summary>
        /// This holds the last total that ReportData announced, which Serve compares with the byte
        /// count.
        /// </summary>
        public uint Reported;
        public void Switch(IntPtr pProtocolData) { }
        public void ReportProgress(uint ulStatusCode, string szStatusText) { }
        public void ReportData(BSCF grfBSCF, uint ulProgress, uint ulProgressMax) { Reported = ulProgressMax; }
        public void ReportResult(int hrResult, uint dwError, string szResult) { }
        public int BeginningTransaction(string szURL, string szHeaders, uint dwReserved, out string pszAdditionalHeaders) { pszAdditionalHeaders = null; return 0; }
        /// <summary>
        /// The handler reports its headers here, and the test keeps them as they are.
        /// </summary>
        public int OnResponse(uint dwResponseCode, string szResponseHeaders, string szRequestHeaders, out string pszAdditionalRequestHeaders) { Headers = szResponseHeaders; pszAdditionalRequestHeaders = null; return 0; }
    }

    public ProtocolTests()
    {
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, "test.hzx");
        MainFormTests.WriteDictionary(path, "test");
        BlockSource source = new BlockSource(Path.Combine(folder, "settings.xml"), new List<DataFormatException>());
        source.GetContexts().AddFile(path);
        ResourceProtocol.SetPackageSource(new TokenResolver(source));
    }

    public void Dispose() { Directory.Delete(folder, true); }

    // Starts the handler on the URL, then reads in small pieces until it reports the end.
    static byte[] Serve(string url, out string headers)
    {
        IInternetProtocol protocol = new ResourceProtocol();
        Sink sink = new Sink();
        protocol.Start(url, sink, null, 0, 0);
        // The headers are read straight after Start, so they must already have been reported by
        // the time Start returns.
        headers = sink.Headers;
        MemoryStream result = new MemoryStream();
        // A 3-byte buffer forces several reads; for example, the 4-byte file comes back as 3 bytes
        // and then 1.
        IntPtr buffer = Marshal.AllocHGlobal(3);
        try
        {
            uint read, hr;
            do
            {
                hr = protocol.Read(buffer, 3, out read);
                byte[] part = new byte[read];
                Marshal.Copy(buffer, part, 0, (int)read);
                // The bytes of the final call are kept too, even though its result is no longer
                // S_OK and ends the loop.
                result.Write(part, 0, part.Length);
            } while (hr == HRESULT.S_OK);
        }
        finally
        {
            // The native buffer is freed even when Read throws.
            Marshal.FreeHGlobal(buffer);
        }
        Assert.Equal((uint)result.Length, sink.Reported);
        return result.ToArray();
    }

    [Fact]
    public void AnEmbeddedFileComesBackWholeWithItsType()
    {
        string headers;
        Assert.Equal(new byte[] { 1, 2, 3, 250 }, Serve("x:test/note.png", out headers));
        Assert.Equal("Content-type: image/png\r\nContent-Length: 4\r\n", headers);
    }

    [Fact]
    public void TheSummaryOfADictionaryIsXml()
    {
        string headers;
        XmlDocument summary = new XmlDocument();
        summary.Load(new MemoryStream(Serve("x:test/", out headers)));
        Assert.StartsWith("Content-type: text/plain", headers);
        Assert.Equal("test", summary.SelectSingleNode("/group/header/name").InnerText);
        Assert.Equal("初始化语法:label", summary.SelectSingleNode("/group/body/data").InnerText);
        XmlElement keyword = (XmlElement)summary.SelectSingleNode("/group/body/string_array/string/data");
        // The summary lists each embedded file under a link name, with the keyword as its text.
        Assert.Equal("“://test/note.png", keyword.GetAttribute("name"));
        Assert.Equal("note", keyword.InnerText);
        // The summary's own link serves the file.
        Assert.Equal(new byte[] { 1, 2, 3, 250 }, Serve(keyword.GetAttribute("name"), out headers));
    }

    [Fact]
    public void AnUnknownDictionaryOrEntryGivesTheMessage()
    {
        string headers;
        // The error text is served as the body. It is decoded with Encoding.Default, and the
        // headers still show a plain-text type.
        Assert.Equal("Group:none\" is not exists.", Encoding.Default.GetString(Serve("x:none/note.png", out headers)));
        Assert.Equal("Hanzi:none.png\" is not exists.", Encoding.Default.GetString(Serve("x:test/none.png", out headers)));
        Assert.StartsWith("Content-type: text/plain", headers);
    }
}
