/*
 * Logging sink that takes a severity, client and connection ids, a message and a detail.
 */
namespace Studio.ADOServer.Miscellaneous
{
	internal interface ILogger
	{
		void Log(LogType type, long clientID, int connID, string message, string detail);
	}
}
