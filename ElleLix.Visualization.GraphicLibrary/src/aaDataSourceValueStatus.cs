namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The quality and status last reported for one data source of an expression.
    /// </summary>
    public class aaDataSourceValueStatus
    {
        public aaQuality Quality { get; set; } = new aaQuality(OpcQualityMask.Initializing);

        public aaDataStatus Status { get; set; } = new aaDataStatus();
    }
}
