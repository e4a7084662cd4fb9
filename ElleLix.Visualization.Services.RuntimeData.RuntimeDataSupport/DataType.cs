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
        Integer_Unsigned,
        Long,
        Long_Unsigned,

        /// <summary>A reference to an object, an object's property or an expression, held as its text.</summary>
        ReferenceClass,
        ReferenceProperty,
        ReferenceExpression,

        // The names the graphics runtime uses for the same types.
        String = Text,
        Int = Integer,
        Int64 = Long,
        Real = Double,
        Date = DateTime,
        Time = ElapsedTime,
    }
}
