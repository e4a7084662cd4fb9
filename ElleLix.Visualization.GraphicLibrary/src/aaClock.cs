namespace ElleLix.Visualization.GraphicLibrary
{
    using System;

    /// <summary>
    /// The time source for value time stamps.
    /// </summary>
    public static class aaClock
    {
        public static DateTime Now
        {
            get { return DateTime.Now; }
        }
    }
}
