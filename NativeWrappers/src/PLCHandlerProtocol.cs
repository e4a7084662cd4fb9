namespace NativeWrappers
{
	/// <summary>
	/// The protocol of a CoDeSys V2 TCP/IP connection.
	/// </summary>
	public enum PLCHandlerProtocol
	{
		TCP2
	}
}
