namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// A named style (element style): its id and name and the settings it gives the elements
    /// that use it; a setting left null is not part of the style, and the element keeps its own.
    /// </summary>
    public class aaNamedStyleInfo
    {
        /// <summary>
        /// The name of the default style (an element's own settings).
        /// </summary>
        public const string DEFAULT_NAMEDSTYLE_NAME = "Default";

        public ushort Id { get; set; }

        public string Name { get; set; }

        public aaFillStyle FillColor { get; set; }

        public aaFillStyle LineColor { get; set; }

        public aaFillStyle TextStyle { get; set; }

        public aaFont Font { get; set; }

        public aaLinePattern? LinePattern { get; set; }

        public float? LineWeight { get; set; }

        public override string ToString()
        {
            return Name ?? string.Empty;
        }
    }
}
