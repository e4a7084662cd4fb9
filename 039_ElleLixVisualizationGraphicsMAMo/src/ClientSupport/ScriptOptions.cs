namespace ElleLix.Scripting
{
    /// <summary>
    /// The options the scripts of the graphics are run with.
    /// </summary>
    public static class ScriptOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether scripts may index arrays from 0.
        /// </summary>
        public static bool AllowZeroIndexArray { get; set; }
    }
}
