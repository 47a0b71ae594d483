/*
 * Serves a custom URL scheme to a COM host through the pluggable protocol interfaces. Start gets
 * the content from the subclass's OpenStream and copies it into the OutputStream inherited from
 * the base class, or writes an error page when no stream comes back. It then reports headers, the
 * data size and a 200 result to the sink. ResolveUrl joins relative links against the base URL,
 * the scheme and the host name and collapses "/.." segments, and CombineUrl copies that result
 * into a caller buffer. ParseUrl and QueryInfo defer to the host's default handling.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Provides an abstract handler for a pluggable protocol that resolves uniform resource identifiers (URIs) and returns an inner stream.
/// </summary>
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
public abstract class ProtocolHandler : XmlProtocolHandler, EmbededProtocol.Protocol.IInternetProtocol, EmbededProtocol.Protocol.IInternetProtocolInfo, EmbededProtocol.Protocol.IInternetProtocolRoot {

    #region Private Fields
    private string schemaName = String.Empty;
    private string protocolName = String.Empty;
    private string hostName = String.Empty;
    #endregion

    #region Public Constructor
    /// <summary>
    /// Create a new instance of the ProtocolHandler class.
    /// </summary>
    /// <param name="schemaName">The scheme name of uniform resource identifier(URI).</param>
    /// <param name="hostName">The host name that root-relative URLs resolve against.</param>
    /// <param name="protocolName">A string value that represents the name of the protocol.</param>
    public ProtocolHandler(string schemaName, string hostName, string protocolName) {
        // The scheme name is fixed once here; the protocol name and host name can be changed later.
        SetSchemeName(schemaName);
        // A null protocol name falls back to a name derived from the runtime type, so a
        // subclass passing null gets its own name.
        SetProtocolName(protocolName == null ? DocumentName.GetFullName(GetType()) : protocolName);
        SetHostName(hostName);
    }
    #endregion

    #region Public Methods

    public string GetSchemeName() {
        return schemaName;
    }

    private void SetSchemeName(string value) {
        schemaName = value;
    }

    public string GetProtocolName() {
        return protocolName;
    }

    public void SetProtocolName(string value) {
        protocolName = value;
    }

    public string GetHostName() {
        return hostName;
    }

    public void SetHostName(string value) {
        hostName = value;
    }

    #region IInternetProtocol Members
    public void Start(string szUrl, EmbededProtocol.Protocol.IInternetProtocolSink pIOIPSink, EmbededProtocol.Protocol.IInternetBindInfo pOIBindInfo, UInt32 grfPI, UInt32 dwReserved) {
        EmbededProtocol.Protocol.IHttpNegotiate negotiate = EmbededSink(pIOIPSink);
        string dstURL;
        string mime;
        byte[] buffer;
        string additionalHeaders;

        // Runs before any content is produced; the extra headers returned here are passed back in
        // OnResponse.
        negotiate.BeginningTransaction(szUrl, string.Empty, 0u, out additionalHeaders);

        // The buffer is sized from Length, so the stream returned by OpenStream has to support
        // Length; it is disposed here after copying.
        Stream m = OpenStream(szUrl, out mime);
        if (m != null) {
            buffer = new byte[m.Length];
            m.Read(buffer, 0, buffer.Length);
            OutputStream.Write(buffer, 0, buffer.Length);
            m.Dispose();
        }
        else {
            // With no stream, a short UTF-8 HTML error page is written instead, while mime keeps
            // whatever OpenStream assigned.
            StreamWriter sw = new StreamWriter(OutputStream, System.Text.Encoding.UTF8);
            sw.WriteLine("<html><body>error</body></html>");
            sw.Flush();
        }

        // Rewinds OutputStream to its start before the headers and the data size are reported.
        OutputStream.Position = 0L;
        // Builds the response headers: mime "image/png" with 1024 bytes gives "Content-type:
        // image/png\r\nContent-Length: 1024\r\n".
        dstURL = string.Format("Content-type: {0}\r\nContent-Length: {1}\r\n", mime, OutputStream.Length);
        string ppwzResult;
        int hr = negotiate.OnResponse(200u, dstURL, additionalHeaders, out ppwzResult);

        // All data is already buffered, so the full length is reported as both the progress and
        // the maximum.
        pIOIPSink.ReportData(BSCF.INTERMEDIATEDATANOTIFICATION, (uint)OutputStream.Length, (uint)OutputStream.Length);

        // An HRESULT of 0 with status 200 ends the transfer as a success.
        pIOIPSink.ReportResult(0, 200u, null);
    }

    /// <summary>
    /// Leaves every parse action to the host's default handling and reports zero characters
    /// written.
    /// </summary>
    public UInt32 ParseUrl(string pwzUrl, EmbededProtocol.Protocol.PARSEACTION ParseAction, UInt32 dwParseFlags, IntPtr pwzResult, UInt32 cchResult, out UInt32 pcchResult, UInt32 dwReserved) {
        pcchResult = 0;
        return HRESULT.INET_E_DEFAULT_ACTION;
    }
    #endregion

    #region IInternetProtocolInfo Members
    public string ResolveUrl(string pszBaseUrl, string pszRelativeUrl) {
        string result;

        if (pszRelativeUrl.IndexOf("://") > 0) {
            result = pszRelativeUrl;
        }
        else if (pszRelativeUrl.StartsWith("/")) {
            result = GetSchemeName() + "://" + GetHostName() + pszRelativeUrl.Substring(1);
        }
        else if (pszRelativeUrl.StartsWith("?")) {
            int index = pszBaseUrl.IndexOf("?");

            result = (index >= 0 ? pszBaseUrl.Substring(0, index) : pszBaseUrl) + pszRelativeUrl;
        }
        else if (!pszBaseUrl.Contains("/")) {
            result = GetSchemeName() + "://" + pszRelativeUrl;
        }
        else {
            int index = pszBaseUrl.LastIndexOf("/");

            result = pszBaseUrl.Substring(0, index + 1) + pszRelativeUrl;
        }

        int position;
        while ((position = result.IndexOf("/..")) > 0) {
            int end = result.LastIndexOf('/', position - 1);

            if (end <= 0) {
                end = position;
            }

            result = result.Substring(0, end) + result.Substring(position + 3);
        }

        return result;
    }

    public uint CombineUrl(string pwzBaseUrl, string pwzRelativeUrl, uint dwCombineFlags, IntPtr pwzResult, uint cchResult, out uint pcchResult, uint dwReserved) {
        string resultUrl = ResolveUrl(pwzBaseUrl, pwzRelativeUrl);

        // The buffer needs room for the characters plus a terminating zero; when it is too small,
        // nothing is copied and S_FALSE is returned.
        if (resultUrl.Length >= cchResult) {
            pcchResult = 0;
            return HRESULT.S_FALSE;
        }

        System.Runtime.InteropServices.Marshal.Copy(resultUrl.ToCharArray(), 0, pwzResult, resultUrl.Length);
        // Writes the two-byte zero right after the copied UTF-16 characters, and pcchResult counts
        // it.
        System.Runtime.InteropServices.Marshal.WriteInt16(pwzResult, resultUrl.Length * 2, 0);
        pcchResult = (uint)resultUrl.Length + 1;

        return HRESULT.S_OK;
    }

    /// <summary>
    /// Uses culture-sensitive string order cast to uint: equal URLs give 0, and a negative result
    /// becomes a large unsigned value.
    /// </summary>
    public uint CompareUrl(string pwzUrl1, string pwzUrl2, uint dwCompareFlags) {
        return (uint)pwzUrl1.CompareTo(pwzUrl2);
    }

    /// <summary>
    /// Defers every query option to the host's default handling.
    /// </summary>
    public uint QueryInfo(string pwzUrl, EmbededProtocol.Protocol.QUERYOPTION QueryOption, uint dwQueryFlags, IntPtr pBuffer, uint cbBuffer, ref uint pcbBuf, uint dwReserved) {
        return HRESULT.INET_E_DEFAULT_ACTION;
    }
    #endregion
    #endregion

    #region Public Abstract Methods
    /// <summary>
    /// Subclasses return the content for the URL and set mimeType, or return null to make Start
    /// send its error page; mimeType still goes into the Content-type header either way.
    /// </summary>
    public abstract Stream OpenStream(string url, out string mimeType);
    #endregion
}
