#region Using Directives

using System;
using System.Text.RegularExpressions;
using Studio.ADOServer.Miscellaneous;

#endregion

namespace Studio.ADOServer
{
	//############################################################################
	/// <summary>
	/// The gateway's log: each line goes to the trace file (StTracer, when enabled) and to the
	/// runtime's trace (UN).
	/// </summary>
	internal class Logger
	{
		private static ILogger m_un = new UN();

		private Logger()
		{
		}

		internal static void Log(LogType type, long clientID, int connID, string message)
		{
			Log(type, clientID, connID, message, "");
		}

		internal static void Log(LogType type, long clientID, int connID, string message, string detail)
		{
			StTracer.Trace(type, clientID, connID, message, detail);
			m_un.Log(type, clientID, connID, message, detail);
		}

		/// <summary>
		/// The connection string follows the detail, with its password hidden.
		/// </summary>
		internal static void LogConnectionString(LogType type, long clientID, int connID, string message, string detail, string connectionString)
		{
			Log(type, clientID, connID, message,
				detail + " <ConStr: " + Regex.Replace(connectionString, @"(password|pwd)\s*=[^;]*", "$1=*****", RegexOptions.IgnoreCase) + ">");
		}
	} // Logger ////

	//############################################################################
}
