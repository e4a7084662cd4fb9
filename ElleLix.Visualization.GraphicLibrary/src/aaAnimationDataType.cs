namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The kind of value an animation is configured for.
    /// </summary>
    public enum aaAnimationDataType
    {
        None,
        Undefined,
        NotConfigured,
        Discrete,
        Analog,
        String,
        Time,
        ElapsedTime,
        Name,
        Enum,
        TruthTable,
        StaticList,
        Array,
        AlarmMessage,
        AnimationPointType,

        // The names the editor pages give the data types they offer a tab for.
        Binary = Discrete,
        Bool = Discrete,
        Boolean = Discrete,
        BinaryDataType = Discrete,
        Integer = TruthTable,
        ToolTip = String,
        StringDataType = String,
        Text = String,
        Float = Analog,
        Orientation = Analog,
        Fill_Vertical = Analog,
        LocationVertical_1 = Analog,
        aaLocationHorizontalLinear = Analog,
        VerticalSlider = Analog,
        UserInputTime = Time,
        Calendar = Time,
        DateTime = Time,
        Static = StaticList,
        ListStatic = StaticList,
        ListArray = Array,
        ListEnum = Enum
    }
}
