namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The properties of a common control whose changes are recorded for undo.
    /// </summary>
    public enum aaPropertyName
    {
        Caption,
        Checked,
        ControlStyle,
        ControlText,
        CustomFormat,
        DefaultValue,
        Format,
        CalendarColumns,
        CalendarRows,
        FirstDayOfWeek,
        ShowToday,
        MonthBackColor,
        TitleBackColor,
        TitleForeColor,
        TrailingForeColor,
        DropDownType,
        DropDownWidth,
        IntegralHeight,
        MaxDropDownItems,
        HorizontalScrollbar,
        Layout,
        MaxLength,
        Multiline,
        ReadOnly,
        ClientControl,
        Dock,
        Anchor,
        AutoSize,
        AutoSizeMode,

        /// <summary>
        /// The transparency a symbol is blended into the graphic with.
        /// </summary>
        aaPropName_SoftClip_Blend
    }
}
