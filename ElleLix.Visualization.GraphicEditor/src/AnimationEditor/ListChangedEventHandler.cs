namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Raised by the grid table control when a row has been added, deleted or moved.
    /// </summary>
    public delegate void ListChangedEventHandler(object sender, aaListChangedEventArgs e);
}
