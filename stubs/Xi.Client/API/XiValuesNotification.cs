// Stand-in for Xi.Client.Base.API.XiValuesNotification (OPC Xi client): the handler of a list's changed values.
namespace Xi.Client.Base.API
{
    public delegate void XiValuesNotification(object sender, XiValuesNotificationData data);
}
