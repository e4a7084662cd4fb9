namespace StudioToolkitNet
{
    public delegate void StudioHelperEventHandler(object sender, StudioHelperEventArgs e);
    
    /// <summary>
    /// SECURITY_SYSTEM is 0 and MESSAGE is 1. SENDER, the name the dispatcher runs the security tasks under, is
    /// SECURITY_SYSTEM.
    /// </summary>
    public enum StudioHelperType { SECURITY_SYSTEM = 0, MESSAGE, SENDER = SECURITY_SYSTEM } 
}
