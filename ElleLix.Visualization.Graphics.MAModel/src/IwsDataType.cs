namespace ElleLix.Visualization.Graphics.MAModel
{
    /// <summary>
    /// The type of a value as the mobile-access client takes it.
    /// </summary>
    public enum IwsDataType
    {
        Empty,
        Boolean,
        Int16,
        Int,
        UInt,
        Int64,
        UInt64,
        Real,
        String,
        DateTime,

        /// <summary>A reference to runtime data, not a value.</summary>
        Reference,

        // The names the data providers use for the same types.
        Bool = Boolean,
        Int32 = Int,
        UInt32 = UInt,
        Double = Real,
        Time = DateTime,
    }
}
