/*
 * Connection states with explicit integer values from zero to three.
 */
namespace TagSourceLibrary
{
    public enum ConnectionState
    {
        Connecting = 0,
        Connected  = 1,
        FailToConnect = 2,
        OffLine = 3
    }
}
