/*
 * Names each kind of graphic element, from shapes and text to controls, groups and embedded
 * symbols; members are numbered by their order.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The kind of a graphic element.
    /// </summary>
    public enum aaGraphicElementType
    {
        /// <summary>
        /// First member, so it has value 0, the kind a default aaGraphicElementType holds.
        /// </summary>
        Unknown,
        Rectangle,
        Line,
        PolyLine,
        Text,
        TextBox,
        Path,
        Group,
        Picture,
        EmbeddedSymbol,
        EmbeddedClientControl,
        HtmlWidget,
        Calendar,
        CheckBox,
        ComboBox,
        DateTimePicker,
        Editbox,
        ListBox,
        RadioButtonGroup,
        Connector,
        ConnectionPoint,
        Status,
        SpecializedWinCC,
        FreehandLine,
        Freepolygon,
        PolySpline,
        Button,
        Polygon,
        ClosedCurve,
        Pie,
        Chord
    }
}
