namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    /// <summary>
    /// A control that shows the item list of its list animation.
    /// </summary>
    public interface IaaItemListControl
    {
        void UpdateItems(aaListItem[] items);
    }
}
