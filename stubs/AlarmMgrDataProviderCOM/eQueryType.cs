// Stand-in for the alarm manager COM provider's query type enumeration.
namespace AlarmMgrDataProviderCOM
{
    /// <summary>The kind of alarm query: the current alarms in summary, or alarms and events.</summary>
    public enum eQueryType
    {
        QT_SUMMARY_ALARM,
        QT_ALARM_EVENT
    }
}
