#region Using Directives

using Studio.ADOServer.Miscellaneous;

#endregion

namespace Studio.ADOServer.ADO
{
	/// <summary>
	/// Log of the data-protection calls, which belong to no client or connection.
	/// </summary>
	internal class StDB
	{
		private StDB()
		{
		}

		internal static void Log(LogType type, string message)
		{
			Logger.Log(type, 0, 0, message);
		}
	}
}
