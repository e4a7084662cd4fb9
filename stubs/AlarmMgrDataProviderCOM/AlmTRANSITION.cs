// Stand-in for the alarm manager COM provider's alarm transition enumeration.
namespace AlarmMgrDataProviderCOM
{
    /// <summary>What happened to an alarm in a change: it became (or stays) active, was acknowledged, or returned to normal.</summary>
    public enum AlmTRANSITION
    {
        ALM_TR_TO_ACTIVE,
        ALM_TR_ACK,
        ALM_TR_RTN
    }
}
