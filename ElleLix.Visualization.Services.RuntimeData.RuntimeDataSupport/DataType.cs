namespace ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport
{
    /// <summary>
    /// The type a runtime value is held as.
    /// </summary>
    public enum DataType
    {
        Text,
        Boolean,
        Integer,
        Float,
        Double,
        DateTime,
        ElapsedTime,
    }
}
