/*
 * Tells a query that names a table apart from one given as SQL select text.
 */
#region Using Directives

using Studio;

#endregion

namespace Studio.ADOServer.DB
{
	internal enum StDBQueryType
	{
		Table,
		SqlSelect
	}
}
