namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// Raised by an editing box of a grid cell when editing ends: committed (Enter) or cancelled
    /// (Escape).
    /// </summary>
    public delegate void TextBoxDoneEditingEventHandler(object sender, aaTextBoxEditEventArgs e);
}
