/*
 * Lifecycle states of a client protocol session, from creation through closing.
 */
#region Using Directives

using Studio.ADOServer.DB;
using Studio.ADOServer.Miscellaneous;


#endregion

namespace Studio.ADOServer
{
	internal enum StProtocolStatus
	{
		Created,
		HasVersion,
		Open,
		HasQuery,
		ClosedQuery,
		ToClose,
		Closed
	}
}
