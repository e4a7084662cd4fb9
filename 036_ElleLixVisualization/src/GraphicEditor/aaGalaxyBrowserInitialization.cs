using System;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// What the editor hands to the galaxy browser and the pages that resolve references: the tag
    /// name "Me" stands for in the graphic being edited, and the reference the browser starts at.
    /// </summary>
    public class aaGalaxyBrowserInitialization : IDisposable
    {
        /// <summary>
        /// The name of the object the graphic belongs to.
        /// </summary>
        public string TagName { get; set; }

        /// <summary>
        /// The reference the browser starts at.
        /// </summary>
        public string InitialSelection { get; set; } = string.Empty;

        /// <summary>
        /// A copy to change for one browsing.
        /// </summary>
        public aaGalaxyBrowserInitialization Clone()
        {
            return (aaGalaxyBrowserInitialization)MemberwiseClone();
        }

        public void Dispose()
        {
        }
    }
}
