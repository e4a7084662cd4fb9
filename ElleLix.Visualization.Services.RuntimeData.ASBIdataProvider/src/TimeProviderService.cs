namespace ElleLix.Visualization.Services.TimeProvider
{
    using System;

    /// <summary>
    /// The clock of the runtime services.
    /// </summary>
    public static class TimeProviderService
    {
        public static DateTime Now => DateTime.Now;
    }
}
