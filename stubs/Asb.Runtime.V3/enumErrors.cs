// Stand-in for the data bus SDK: the specific error codes that come with ElleLixErrorNotAuthorized.
namespace ElleLixServices.Common
{
    public enum enumErrors : uint
    {
        ASBErrorServerNotConnected = 1,
        ASBErrorSessionStaleClosed = 2,
        ASBErrorInvalidSession = 3,
    }
}
