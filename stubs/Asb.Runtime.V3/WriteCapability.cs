// Stand-in for the data bus SDK: whether a registered item can be written.
namespace Asb.Runtime.V3
{
    public enum WriteCapability : ushort
    {
        NotPossible = 0,
        Possible = 1,
    }
}
