/*
 * Value type codes that match the Constants numbering, with class code 4 absent and UNKNOWN at
 * 0xFF.
 */
namespace Studio.ADOServer.DB
{
	internal enum StDBType
	{
		BOOLEAN = 0,
		INTEGER = 1,
		REAL = 2,
		STRING = 3,
		DATETIME = 5,
		NULL = 6,
		UNKNOWN = 0xFF
	};
}
