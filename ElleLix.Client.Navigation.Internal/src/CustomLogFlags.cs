namespace ElleLix.Client.CommonShared.LoggingInternal
{
    /// <summary>
    /// Custom log categories of the client, passed to Logger.LogCustom.
    /// </summary>
    public enum CustomLogFlags
    {
        /// <summary>
        /// Navigation entries that name the identity (hash code) of the objects involved.
        /// </summary>
        NavWithIdentity
    }
}
