// Stands in for the system's URL moniker (urlmon) declarations: the HRESULT and BSCF constants.
[System.Flags]
public enum BSCF : uint
{
	FIRSTDATANOTIFICATION = 0x01,
	INTERMEDIATEDATANOTIFICATION = 0x02,
	LASTDATANOTIFICATION = 0x04,
	DATAFULLYAVAILABLE = 0x08,
	AVAILABLEDATASIZEUNKNOWN = 0x10
}

public static class HRESULT
{
	public const uint S_OK = 0;
	public const uint S_FALSE = 1;
	public const uint INET_E_DEFAULT_ACTION = 0x800C0011;
}
