namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// The pages of the associate-application wizard. The dialog relies on the order: every page
    /// before ProgressPage shows the Next button.
    /// </summary>
    public enum PageType
    {
        CommonPage1,
        CommonPage2,
        ImportPage1,
        ProgressPage
    }
}
