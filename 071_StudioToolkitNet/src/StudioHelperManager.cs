namespace StudioToolkitNet
{
    public delegate void StudioHelperEventHandler(object sender, StudioHelperEventArgs e);
    
    /// <summary>
    /// SECURITY_SYSTEM is 0 and MESSAGE is 1.
    /// </summary>
    public enum StudioHelperType { SECURITY_SYSTEM = 0, MESSAGE } 
}
