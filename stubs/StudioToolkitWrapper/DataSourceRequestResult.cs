// Stand-in for StudioToolkitWrapper.DataSourceRequestResult (the missing C++/CLI wrapper).
namespace StudioToolkitWrapper
{
    public enum DataSourceRequestResult
    {
        RequestPending,
        RequestSucceeded,
        RequestFailed,
        RequestNotFound,
    }
}
