namespace ElleLix.Visualization.Graphics.Model
{
    /// <summary>
    /// The kinds of graphic element; a display file names each by its tag without "Element". The
    /// exporter (006) names the same kinds without "Element" and has kinds of its own.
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
        RoundRect,
        Polyline,
        Polygon,
        Path,
        OpenCurve,
        ClosedCurve,
        Chord,
        Pie,
        TextSimple,
        Image,
        CheckBox,
        ComboBox,
        ListBox,
        RadioButton,
        EditBox,
        Status,
        Html5Widget,
        SqlDataGrid,
        Rectangle = RectangleElement,
        Ellipse = EllipseElement,
        Line = LineElement,
        Arc = ArcElement,
        Button = ButtonElement,
        Text = TextElement,
        Group = GroupElement,
        EmbeddedSymbol = SymbolElement,
        AlarmClient = AlarmClientElement,
        TrendClient = TrendClientElement,
        TrendPen = TrendPenElement,
        Calendar = CalendarElement,
        DateTimePicker = DateTimePickerElement,
    }
}
