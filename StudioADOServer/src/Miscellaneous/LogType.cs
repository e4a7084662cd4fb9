/*
 * Log severities in which a higher value is more severe, with trace below none.
 */
namespace Studio.ADOServer.Miscellaneous
{
	public enum LogType
	{
		trace = -1,
		none = 0,
		information = 10,
		warning = 20,
		error = 30
	}
}
