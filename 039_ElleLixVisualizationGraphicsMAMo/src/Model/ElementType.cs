namespace ElleLix.Visualization.Graphics.Model
{
    /// <summary>
    /// The kinds of graphic element; a display file names each by its tag without "Element".
    /// </summary>
    public enum ElementType
    {
        RectangleElement,
        EllipseElement,
        LineElement,
        ArcElement,
        ButtonElement,
        TextElement,
        GroupElement,
        SymbolElement,
        AlarmClientElement,
        TrendClientElement,
        TrendPenElement,
        CalendarElement,
        DateTimePickerElement,
    }
}
