using System;

using ElleLix.Configuration;
using ElleLix.IDE.GalaxyBrowser.Common;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// What the editor hands to the galaxy browser for one browsing: the IDE's browser and the
    /// galaxy's configuration, where the graphic is edited from and the object "Me" stands for,
    /// the element the reference is for and its compile context, what is browsed for and where
    /// the browser starts.
    /// </summary>
    public class aaGalaxyBrowserInitialization : IDisposable
    {
        /// <summary>
        /// The IDE's galaxy browser; null where no IDE hosts the editor.
        /// </summary>
        public IGalaxyBrowser GalaxyBrowser { get; set; }

        public IGalaxyConfiguration GalaxyConfiguration { get; set; }

        public aaLaunchPoint LaunchPoint { get; set; }

        /// <summary>
        /// The name of the object the graphic belongs to.
        /// </summary>
        public string TagName { get; set; }

        /// <summary>
        /// The name of the graphic.
        /// </summary>
        public string GraphicName { get; set; }

        /// <summary>
        /// True for a symbol of an object (whose template and globals are browsed).
        /// </summary>
        public bool IsObjectSymbol { get; set; }

        /// <summary>
        /// The reference the browser starts at.
        /// </summary>
        public string InitialSelection { get; set; } = string.Empty;

        public bool WantMultiSelection { get; set; }

        public aaExpressionEditType ExpressionEditType { get; set; }

        public aaAttributeFilterType AttributeFilterType { get; set; }

        /// <summary>
        /// The element whose reference is browsed for, which the elements page starts at.
        /// </summary>
        public aaGraphicElement GraphicElement { get; set; }

        public aaCompileContext CompileContext { get; set; }

        /// <summary>
        /// What the elements page lists; None leaves it out.
        /// </summary>
        public aaElementBrowserDisplayType ElementBrowserDisplayType { get; set; }

        /// <summary>
        /// A copy to change for one browsing.
        /// </summary>
        public aaGalaxyBrowserInitialization Clone()
        {
            return (aaGalaxyBrowserInitialization)MemberwiseClone();
        }

        /// <summary>
        /// Lets go of the element.
        /// </summary>
        public void Dispose()
        {
            GraphicElement = null;
        }
    }
}
