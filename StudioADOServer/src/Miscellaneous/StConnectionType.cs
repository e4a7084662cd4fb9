/*
 * Client connection kinds, where zero means the kind is not yet known.
 */
namespace Studio.ADOServer.Miscellaneous
{
	public enum StConnectionType
	{
		Unknown = 0,
		StudioADO = 1,
		StDB = 2
	}
}
