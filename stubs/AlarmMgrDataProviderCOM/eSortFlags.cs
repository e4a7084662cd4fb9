// Stand-in for the alarm manager COM provider's sort flags.
namespace AlarmMgrDataProviderCOM
{
    /// <summary>The order of the records by alarm time (the first member keeps the provider's spelling).</summary>
    public enum eSortFlags
    {
        SF_ACCENDING,
        SF_DESCENDING
    }
}
