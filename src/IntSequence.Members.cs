internal sealed partial class IntSequence
{
	/// <summary>
	/// Calls the explicit IBinarySerializable.Write implementation through an interface cast.
	/// </summary>
	public void WriteTo(BinaryStream stream)
	{
		((IBinarySerializable)this).Write(stream);
	}
}
