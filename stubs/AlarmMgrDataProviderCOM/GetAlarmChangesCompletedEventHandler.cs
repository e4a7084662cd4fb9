// Stand-in for the alarm manager COM provider's alarm-changes event delegate.
namespace AlarmMgrDataProviderCOM
{
    public delegate void GetAlarmChangesCompletedEventHandler(object sender, GetAlarmChangesCompletedEventArgs e);
}
