// Stands in for the system's URL moniker (urlmon) COM interface declarations.
using System;
using System.Runtime.InteropServices;

namespace EmbededProtocol.Protocol
{
	public enum PARSEACTION : uint
	{
		PARSE_CANONICALIZE = 1,
		PARSE_FRIENDLY = 2,
		PARSE_SECURITY_URL = 3,
		PARSE_ROOTDOCUMENT = 4,
		PARSE_DOCUMENT = 5,
		PARSE_ANCHOR = 6,
		PARSE_ENCODE = 7,
		PARSE_DECODE = 8,
		PARSE_PATH_FROM_URL = 9,
		PARSE_URL_FROM_PATH = 10,
		PARSE_MIME = 11,
		PARSE_SERVER = 12,
		PARSE_SCHEMA = 13,
		PARSE_SITE = 14,
		PARSE_DOMAIN = 15,
		PARSE_LOCATION = 16,
		PARSE_SECURITY_DOMAIN = 17,
		PARSE_ESCAPE = 18,
		PARSE_UNESCAPE = 19
	}

	public enum QUERYOPTION : uint
	{
		QUERY_EXPIRATION_DATE = 1,
		QUERY_TIME_OF_LAST_CHANGE = 2,
		QUERY_CONTENT_ENCODING = 3,
		QUERY_CONTENT_TYPE = 4,
		QUERY_REFRESH = 5,
		QUERY_RECOMBINE = 6,
		QUERY_CAN_NAVIGATE = 7,
		QUERY_USES_NETWORK = 8,
		QUERY_IS_CACHED = 9,
		QUERY_IS_INSTALLEDENTRY = 10,
		QUERY_IS_CACHED_OR_MAPPED = 11,
		QUERY_USES_CACHE = 12,
		QUERY_IS_SECURE = 13,
		QUERY_IS_SAFE = 14
	}

	[ComImport, Guid("79EAC9E3-BAF9-11CE-8C82-00AA004BA90B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IInternetProtocolRoot
	{
		void Start([MarshalAs(UnmanagedType.LPWStr)] string szUrl, IInternetProtocolSink pOIProtSink, IInternetBindInfo pOIBindInfo, uint grfPI, uint dwReserved);
		void Continue(IntPtr pProtocolData);
		void Abort(int hrReason, uint dwOptions);
		void Terminate(uint dwOptions);
		void Suspend();
		void Resume();
	}

	[ComImport, Guid("79EAC9E4-BAF9-11CE-8C82-00AA004BA90B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IInternetProtocol
	{
		void Start([MarshalAs(UnmanagedType.LPWStr)] string szUrl, IInternetProtocolSink pOIProtSink, IInternetBindInfo pOIBindInfo, uint grfPI, uint dwReserved);
		void Continue(IntPtr pProtocolData);
		void Abort(int hrReason, uint dwOptions);
		void Terminate(uint dwOptions);
		void Suspend();
		void Resume();
		[PreserveSig] uint Read(IntPtr pv, uint cb, out uint pcbRead);
		void Seek(long dlibMove, uint dwOrigin, out ulong plibNewPosition);
		void LockRequest(uint dwOptions);
		void UnlockRequest();
	}

	[ComImport, Guid("79EAC9EC-BAF9-11CE-8C82-00AA004BA90B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IInternetProtocolInfo
	{
		[PreserveSig] uint ParseUrl([MarshalAs(UnmanagedType.LPWStr)] string pwzUrl, PARSEACTION ParseAction, uint dwParseFlags, IntPtr pwzResult, uint cchResult, out uint pcchResult, uint dwReserved);
		[PreserveSig] uint CombineUrl([MarshalAs(UnmanagedType.LPWStr)] string pwzBaseUrl, [MarshalAs(UnmanagedType.LPWStr)] string pwzRelativeUrl, uint dwCombineFlags, IntPtr pwzResult, uint cchResult, out uint pcchResult, uint dwReserved);
		[PreserveSig] uint CompareUrl([MarshalAs(UnmanagedType.LPWStr)] string pwzUrl1, [MarshalAs(UnmanagedType.LPWStr)] string pwzUrl2, uint dwCompareFlags);
		[PreserveSig] uint QueryInfo([MarshalAs(UnmanagedType.LPWStr)] string pwzUrl, QUERYOPTION QueryOption, uint dwQueryFlags, IntPtr pBuffer, uint cbBuffer, ref uint pcbBuf, uint dwReserved);
	}

	[ComImport, Guid("79EAC9E5-BAF9-11CE-8C82-00AA004BA90B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IInternetProtocolSink
	{
		void Switch(IntPtr pProtocolData);
		void ReportProgress(uint ulStatusCode, [MarshalAs(UnmanagedType.LPWStr)] string szStatusText);
		void ReportData(BSCF grfBSCF, uint ulProgress, uint ulProgressMax);
		void ReportResult(int hrResult, uint dwError, [MarshalAs(UnmanagedType.LPWStr)] string szResult);
	}

	[ComImport, Guid("79EAC9E1-BAF9-11CE-8C82-00AA004BA90B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IInternetBindInfo
	{
		void GetBindInfo(out uint grfBINDF, IntPtr pbindinfo);
		void GetBindString(uint ulStringType, [MarshalAs(UnmanagedType.LPWStr)] ref string ppwzStr, uint cEl, ref uint pcElFetched);
	}

	[ComImport, Guid("79EAC9D2-BAF9-11CE-8C82-00AA004BA90B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IHttpNegotiate
	{
		[PreserveSig] int BeginningTransaction([MarshalAs(UnmanagedType.LPWStr)] string szURL, [MarshalAs(UnmanagedType.LPWStr)] string szHeaders, uint dwReserved, [MarshalAs(UnmanagedType.LPWStr)] out string pszAdditionalHeaders);
		[PreserveSig] int OnResponse(uint dwResponseCode, [MarshalAs(UnmanagedType.LPWStr)] string szResponseHeaders, [MarshalAs(UnmanagedType.LPWStr)] string szRequestHeaders, [MarshalAs(UnmanagedType.LPWStr)] out string pszAdditionalRequestHeaders);
	}
}
