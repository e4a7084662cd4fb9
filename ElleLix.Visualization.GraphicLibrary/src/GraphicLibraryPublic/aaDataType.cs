namespace ElleLix.Visualization.GraphicLibraryPublic
{
    /// <summary>
    /// The data types a value, an expression or a custom property can hold.
    /// </summary>
    public enum aaDataType
    {
        Unknown,
        Invalid,
        Boolean,
        Integer,
        Smallint,
        Float,
        Real,
        Double,
        String,
        WideString,
        NumericString,
        InternationalizedString,
        aaText,
        Message,
        Time,
        DateTime,
        SmallDateTime,
        ElapsedTime,
        TimeSpan,
        Enum,
        QualityStatus,
        Variant,

        // The names the editor's controls use.
        StringData = String,
        AnsiString = String,
        WString = WideString,
        Undefined = Variant
    }
}
