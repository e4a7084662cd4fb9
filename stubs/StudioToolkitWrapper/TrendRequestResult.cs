// Stand-in for StudioToolkitWrapper.TrendRequestResult (the missing C++/CLI wrapper).
namespace StudioToolkitWrapper
{
    public enum TrendRequestResult
    {
        TrendPending,
        TrendSucceeded,
        TrendFailed,
    }
}
