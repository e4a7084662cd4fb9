#region Using Directives

using System;
using Studio.ADOServer.Miscellaneous;

#endregion

namespace Studio.ADOServer
{
	/// <summary>
	/// A copy of one client socket's state, as StTcpSocket.GetInfo takes it.
	/// </summary>
	internal class InfoTcpClient
	{
		internal long ID;
		internal int DBConnection;
		internal StConnectionType Type;
		internal DateTime TimeOpen;
		internal DateTime TimeLast;
		internal string LocalEndPoint;
		internal string RemoteEndPoint;
		internal StProtocolStatus Status;
	}
}
