namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// What the editor hands to the galaxy browser and the pages that resolve references: the tag
    /// name "Me" stands for in the graphic being edited.
    /// </summary>
    public class aaGalaxyBrowserInitialization
    {
        /// <summary>
        /// The name of the object the graphic belongs to.
        /// </summary>
        public string TagName { get; set; }
    }
}
