using System.Collections;
using System.Collections.Generic;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// The line options (weight, pattern, caps and cap sizes) of elements, as they were when the
    /// command was made. Doing it gives the elements those options back and registers the inverse
    /// with the options they had.
    /// </summary>
    public class aaLineOptionsCommand : aaBaseUndoUnit
    {
        private class LineOptions
        {
            internal aaGraphicElement Element;
            internal float Weight;
            internal aaLinePattern Pattern;
            internal aaLineCapType StartCap, EndCap;
            internal aaLineCapSize StartCapSize, EndCapSize;
        }

        private List<LineOptions> m_options = new List<LineOptions>();

        /// <summary>
        /// Takes the options of the elements with a line that lie in no path.
        /// </summary>
        public aaLineOptionsCommand(ICollection elements, string description)
            : base(description)
        {
            foreach (object component in elements)
            {
                aaGraphicElement element = component as aaGraphicElement;
                if (element == null || element.OwningContainer is aaPath || element.LineStyleData == null)
                    continue;
                aaLineStyleData line = element.LineStyleData;
                m_options.Add(new LineOptions
                {
                    Element = element, Weight = line.LineWeight, Pattern = line.LinePattern, StartCap = line.StartCap,
                    EndCap = line.EndCap, StartCapSize = line.StartCapSize, EndCapSize = line.EndCapSize
                });
            }
        }

        public override bool Do(aaUndoManager pUndoManager)
        {
            List<aaGraphicElement> elements = m_options.ConvertAll(o => o.Element);
            aaLineOptionsCommand inverse = new aaLineOptionsCommand(elements, m_description);
            foreach (LineOptions options in m_options)
            {
                aaLineStyleData line = options.Element.LineStyleData;
                line.LineWeight = options.Weight;
                line.LinePattern = options.Pattern;
                line.StartCap = options.StartCap;
                line.EndCap = options.EndCap;
                line.StartCapSize = options.StartCapSize;
                line.EndCapSize = options.EndCapSize;
                options.Element.Invalidate();
            }
            if (pUndoManager == null || !pUndoManager.Add(inverse))
                inverse.Dispose();
            return true;
        }

        public override void Dispose()
        {
            m_options.Clear();
            base.Dispose();
        }
    }
}
