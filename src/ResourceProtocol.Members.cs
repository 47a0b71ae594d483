internal sealed partial class ResourceProtocol
{
	/// <summary>
	/// Static, so one resolver is shared by every instance of the class.
	/// </summary>
	private static TokenResolver mapper;
}
