// Stand-in for the data bus SDK: the status words of an ASBStatus.
namespace Asb.Runtime.V3
{
    public static class ASBStatusExtensions
    {
        public static ushort[] ASBStatusToArray(this ASBStatus status)
        {
            return new[] { status.Quality };
        }
    }
}
