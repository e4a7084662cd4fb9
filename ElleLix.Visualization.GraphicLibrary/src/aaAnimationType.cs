namespace ElleLix.Visualization.GraphicLibrary
{
    using System;

    /// <summary>
    /// The animations an element can carry. The values are flags so that a set of animation types
    /// can be passed as one value.
    /// </summary>
    [Flags]
    public enum aaAnimationType : long
    {
        None = 0,
        Visibility = 1L << 0,
        Disable = 1L << 1,
        Blink = 1L << 2,
        FillChangeColor = 1L << 3,
        LineChangeColor = 1L << 4,
        TextChangeColor = 1L << 5,
        ValueDisplay = 1L << 6,
        UserInput = 1L << 7,
        PushButton = 1L << 8,
        Tooltip = 1L << 9,
        ActionScript = 1L << 10,
        ShowSymbol = 1L << 11,
        HideSymbol = 1L << 12,
        Hyperlink = 1L << 13,
        HorizontalSlider = 1L << 14,
        VerticalSlider = 1L << 15,
        PointAnimation = 1L << 16,
        Rotation = 1L << 19,
        Resizing = 1L << 20,
        TextContent = 1L << 23,
        BlinkFillColor = 1L << 24,
        BlinkTextColor = 1L << 25,
        DataBinding = 1L << 26,
        Events = 1L << 27,
        Custom = 1L << 28,
        Calendar = 1L << 29,
        CheckBox = 1L << 30,
        ComboBox = 1L << 31,
        DateTimePicker = 1L << 32,
        EditBox = 1L << 33,
        ListBox = 1L << 34,
        RadioButtonGroup = 1L << 35,
        X = 1L << 36,
        Y = 1L << 37,
        Width = 1L << 38,
        Height = 1L << 39,
        PercentFillHoriz = 1L << 40,
        PercentFillVert = 1L << 41,
        NamedStyle = 1L << 42,
        AlarmBorder = 1L << 43,
        DataStatus = 1L << 44,
        TrendPen = 1L << 45,

        // The names the controls' animation masks use: the colour animations, and the location
        // and size animations together.
        FillColor = FillChangeColor,
        TextColor = TextChangeColor,
        Position = X | Y,
        Size = Width | Height,

        // The names the editor's pages and add-animation menu give the animations.
        Disabled = Disable,
        Pushbutton = PushButton,
        HyperLink = Hyperlink,
        Script = ActionScript,
        SymbolShow = ShowSymbol,
        SymbolHide = HideSymbol,
        SliderHoriz = HorizontalSlider,
        SliderVert = VerticalSlider,
        LineColor = LineChangeColor,
        HorizontalPercentFill = PercentFillHoriz,
        PercentFillHorzLinear = PercentFillHoriz,
        Fill_Vertical = PercentFillVert
    }
}
