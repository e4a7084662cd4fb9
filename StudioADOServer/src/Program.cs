#region Using Directives

using System;
using System.Net;
using Studio.ADOServer.DB;

#endregion

namespace Studio.ADOServer
{
	/// <summary>
	/// Start of the gateway in place of its tray host: the listener's port and address and the
	/// trace file come from the settings, then StTcpServer runs until its end flag is set, as
	/// Ctrl+C does here.
	/// </summary>
	internal class Program
	{
		static void Main()
		{
			StTcpServer.port = StDBSettings.GetInt("Server", "Port", 3997);
			StTcpServer.address = IPAddress.Parse(StDBSettings.GetString("Server", "Address", "0.0.0.0"));
			string traceFile = StDBSettings.GetString("Trace", "File", "");
			if (traceFile.Length > 0)
			{
				StTracer.SetFileName(traceFile);
				StTracer.Enabled = true;
			}
			Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e)
			{
				e.Cancel = true;
				StTcpServer.end = true;
			};
			StTcpServer.ThreadProc();
		}
	}
}
