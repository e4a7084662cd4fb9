/*
 * ILogger that, while enabled, passes only the message text to the native UNTrace export.
 */
using System;
using System.Runtime.InteropServices;
using Studio.ADOServer.Miscellaneous;
class UN : ILogger
{
	[DllImport("EvreNia.dll", EntryPoint = "UNTrace", CharSet = CharSet.Unicode)]
	private static extern void UNTrace(String text);

	public void Log(LogType type, long clientID, int connID, string msg, string detail)
	{
		if ( m_enabled )
		{
		    UNTrace(msg);
		}
	}
	/// <summary>
	/// Starts true, so logging stays on until IsEnabled is cleared.
	/// </summary>
	private bool m_enabled = true;
	public bool IsEnabled
	{
		get { return m_enabled; }
		set { m_enabled = value; }
	}
}
