namespace ElleLix.Visualization.GraphicLibrary
{
    using ElleLix.QuickScript;

    /// <summary>
    /// Converts between the quality of script values and the OPC quality of graphic data.
    /// </summary>
    internal static class aaScriptQualityConverter
    {
        /// <summary>
        /// Good and uncertain keep their meaning; a value still initializing is bad with the
        /// initializing sub-status; empty and bad are bad.
        /// </summary>
        internal static OpcQualityMask ScriptingQualityToDataQuality(DataQuality quality)
        {
            switch (quality)
            {
                case DataQuality.Good: return OpcQualityMask.StatusGood;
                case DataQuality.Uncertain: return OpcQualityMask.Uncertain;
                case DataQuality.Initializing: return OpcQualityMask.Initializing;
                default: return OpcQualityMask.Bad;
            }
        }
    }
}
