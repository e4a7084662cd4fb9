// Stand-in for the data bus SDK: how a subscription is notified.
namespace Asb.Runtime.V3
{
    public enum NotificationType
    {
        Normal = 1,
    }
}
