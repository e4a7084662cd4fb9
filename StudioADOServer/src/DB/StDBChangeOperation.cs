/*
 * Names the three kinds of row change the database code distinguishes.
 */
using Studio.ADOServer;

namespace Studio.ADOServer.DB
{
	internal enum StDBChangeOperation
	{
		Insert,
		Update,
		Delete
	}
}
