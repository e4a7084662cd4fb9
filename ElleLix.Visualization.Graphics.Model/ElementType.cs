namespace ElleLix.Visualization.Graphics.Model
{
    /// <summary>
    /// The kind of a graphic element of the runtime model.
    /// </summary>
    public enum ElementType
    {
        Rectangle,
        RoundRect,
        Ellipse,
        Line,
        Polyline,
        Polygon,
        Path,
        OpenCurve,
        ClosedCurve,
        Arc,
        Chord,
        Pie,
        Text,
        TextSimple,
        Image,
        Button,
        Group,
        EmbeddedSymbol,
        CheckBox,
        ComboBox,
        ListBox,
        RadioButton,
        EditBox,
        Calendar,
        DateTimePicker,
        Status,
        AlarmClient,
        TrendClient,
        TrendPen,
        Html5Widget,
        SqlDataGrid
    }
}
