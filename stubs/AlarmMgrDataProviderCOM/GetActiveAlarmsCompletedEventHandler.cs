// Stand-in for the alarm manager COM provider's active-alarms event delegate.
namespace AlarmMgrDataProviderCOM
{
    public delegate void GetActiveAlarmsCompletedEventHandler(object sender, GetAlarmsCompletedEventArgs e);
}
