namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections.Generic;

    /// <summary>
    /// The root container of a symbol or display: besides its elements it holds the symbol's
    /// custom properties.
    /// </summary>
    public class aaSymbolDisplayContainerBase : aaGraphicContainer
    {
        /// <summary>
        /// True when the symbol may open several popup windows at a time.
        /// </summary>
        public bool MultiplePopupsAllowed { get; set; }

        /// <summary>
        /// Why the graphic is being loaded; a duplicated or pasted graphic looks its embedded
        /// graphics up again by reference.
        /// </summary>
        public aaGraphicLoadMode GraphicLoadMode { get; set; }

        public IEnumerable<aaGraphicAttribute> CustomProperties
        {
            get { return GraphicAttributeMgr; }
        }
    }
}
