/*
 * Declares one method that returns a new IDbConnection for the caller.
 */
using System.Data;

namespace Studio.ADOServer
{
	interface IStDBConnectionPoolUser
	{
		IDbConnection OpenNewConnection();
	}
}
