using System.Collections;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// The design surface's settings for the elements it makes (line options), set while the
    /// graphic itself is selected, and what it applies to the selected elements.
    /// </summary>
    public class aaPrimitivePropertiesBag
    {
        private SelectionService m_selectionService;

        public aaPrimitivePropertiesBag(SelectionService selectionService)
        {
            m_selectionService = selectionService;
            LineWeight = 1;
        }

        public int LineWeight { get; private set; }

        public aaLinePattern LinePattern { get; private set; }

        public aaLineCapType LineStartCap { get; private set; }

        public aaLineCapType LineEndCap { get; private set; }

        public aaLineCapSize LineStartCapSize { get; private set; }

        public aaLineCapSize LineEndCapSize { get; private set; }

        public void SetLineOptions(int weight, aaLinePattern pattern, aaLineCapType startCap, aaLineCapSize startCapSize,
                                   aaLineCapType endCap, aaLineCapSize endCapSize)
        {
            LineWeight = weight;
            LinePattern = pattern;
            LineStartCap = startCap;
            LineStartCapSize = startCapSize;
            LineEndCap = endCap;
            LineEndCapSize = endCapSize;
        }

        /// <summary>
        /// Gives each selected element the named style of the given ID.
        /// </summary>
        public void ApplyNamedStyleToSelectedElements(ushort styleId)
        {
            foreach (object component in m_selectionService.GetSelectedComponents())
            {
                aaGraphicElement element = component as aaGraphicElement;
                if (element != null)
                    element.NamedStyleID = styleId;
            }
        }
    }
}
