/*
 * Delegate signatures for alarm connection-status changes and alarm event notifications.
 */
namespace StudioToolkitNet
{
    public delegate void StudioAlarmConnectionStatusEventHandler(object sender, StudioAlarmConnectionStatusArgs e);
    
    public delegate void StudioAlarmEventHandler(object sender, StudioAlarmEventArgs e);
}
