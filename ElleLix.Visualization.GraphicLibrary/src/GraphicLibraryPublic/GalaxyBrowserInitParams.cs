namespace ElleLix.Visualization.GraphicLibraryPublic
{
    /// <summary>
    /// What a custom configuration control asks the reference browser to show.
    /// </summary>
    public class GalaxyBrowserInitParams
    {
        /// <summary>
        /// The reference selected when the browser opens.
        /// </summary>
        public string InitialSelection { get; set; }

        public AttributeType AttributeFilter { get; set; }

        public GraphicPropertyType GraphicPropertyFilter { get; set; }
    }
}
