namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// The root container of a symbol or display: besides its elements it holds the symbol's
    /// named scripts (keyed by their upper-case name) and its custom properties.
    /// </summary>
    public class aaSymbolDisplayContainerBase : aaGraphicContainer
    {
        private readonly SortedList m_namedScripts = new SortedList();

        public SortedList NamedScripts
        {
            get { return m_namedScripts; }
        }

        public IEnumerable<aaGraphicAttribute> CustomProperties
        {
            get { return GraphicAttributeMgr; }
        }
    }
}
