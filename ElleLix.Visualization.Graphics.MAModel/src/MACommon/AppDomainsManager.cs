namespace ElleLix.Visualization.Graphics.MACommon
{
    using System;

    /// <summary>
    /// The domains of the mobile-access runtime; the main one is the process's own.
    /// </summary>
    public static class AppDomainsManager
    {
        /// <summary>
        /// Gets the main domain's view: MAApp.ViewAppPath, and the folder the process runs from.
        /// </summary>
        public static AppDomainProxy MainProxy
        {
            get { return new AppDomainProxy(MAApp.ViewAppPath, AppDomain.CurrentDomain.BaseDirectory); }
        }
    }
}
