namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// An entry of the custom combo box: the value shown and whether it is drawn bold.
    /// </summary>
    internal interface IComboBoxItem
    {
        object Item { get; set; }

        bool Bold { get; set; }
    }
}
