namespace ElleLix.Visualization.Layout.ViewModel
{
    /// <summary>
    /// Fills the panes of a shown layout.
    /// </summary>
    public interface IAutoFillContent
    {
        void AutoFillPanes(object layoutObject);
    }
}
