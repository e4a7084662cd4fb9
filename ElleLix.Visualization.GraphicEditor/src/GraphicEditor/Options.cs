namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// What the associate-application wizard does: create a new application or import one.
    /// </summary>
    public enum Options
    {
        CreateNewApp,
        ImportExistingApp
    }
}
