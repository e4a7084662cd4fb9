namespace ElleLix
{
    /// <summary>
    /// This represents the aahSecurityInfo data type: options and settings related to user
    /// authentication on the Enhanced Historian Server.
    /// </summary>
    public class HistorianSecurityInfo
    {
    }
}
