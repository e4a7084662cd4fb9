/*
 * Resizes one axis of a graphic element to a percentage of its configured size, placing the
 * resized span so that the side named by the direction stays fixed. Apply reads the element's base
 * rectangle and writes only its bounding rectangle, so applying a new value never builds on the
 * previous result. Subclasses supply only the axis through IsWidth. The direction is set at
 * construction, can be changed through Direction, and is stored after the base class's data in
 * both the binary and XML forms.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// Sizes its element's width or height to the percentage of its configured size a value
    /// stands for, keeping the side its direction names in place.
    /// </summary>
    public abstract class aaSizeAnimationBase : aaPercentAnimation
    {
        private const string m_xmlElement_Direction = "Direction";

        private aaSizeDirectionType m_direction;

        protected aaSizeAnimationBase(aaGraphicElement graphicElement, aaSizeDirectionType direction)
            : base(graphicElement)
        {
            m_direction = direction;
        }

        /// <summary>
        /// True for an animation of the width.
        /// </summary>
        protected abstract bool IsWidth { get; }

        public aaSizeDirectionType Direction
        {
            get { return m_direction; }
            set { m_direction = value; MarkContainerAsModified(); }
        }

        /// <summary>
        /// Sizes the element from its configured bounds.
        /// </summary>
        public override void Apply()
        {
            // Nothing happens until the element exists and a scaled value has been set; the value
            // is a percentage, so 100 restores the configured size.
            if (m_graphicElement == null || !m_hasScaledValue)
                return;
            aaRectangleStruct baseRect = m_graphicElement.m_baseRect;
            float start = IsWidth ? baseRect.X : baseRect.Y;
            float size = IsWidth ? baseRect.Width : baseRect.Height;
            float newSize = (float)(size * m_scaledValue / 100.0);
            float newStart;
            // Example with X 10, Width 100 and value 40 (new width 40): RightToLeft starts at 70
            // so the right edge stays at 110, CenterOutward starts at 40 so the centre stays at
            // 60, and LeftToRight keeps 10.
            switch (m_direction)
            {
                case aaSizeDirectionType.RightToLeft:
                case aaSizeDirectionType.BottomToTop:
                    newStart = start + size - newSize;
                    break;
                case aaSizeDirectionType.CenterOutward:
                case aaSizeDirectionType.MiddleDown:
                    newStart = start + (size - newSize) / 2f;
                    break;
                case aaSizeDirectionType.FromOrigin:
                    // The origin is the centre plus the element's relative origin, and the start
                    // is scaled toward it; with a relative origin of 0 the example above also
                    // gives 40, and a zero size divides by float.Epsilon instead of zero.
                    float origin = start + size / 2f + (IsWidth ? m_graphicElement.RelativeOrigin.X : m_graphicElement.RelativeOrigin.Y);
                    newStart = origin - (origin - start) * newSize / Math.Max(size, float.Epsilon);
                    break;
                // LeftToRight, TopToBottom and any other value keep the start.
                default:
                    newStart = start;
                    break;
            }
            if (IsWidth)
            {
                m_graphicElement.m_boundingRect.X = newStart;
                m_graphicElement.m_boundingRect.Width = newSize;
            }
            else
            {
                m_graphicElement.m_boundingRect.Y = newStart;
                m_graphicElement.m_boundingRect.Height = newSize;
            }
            m_graphicElement.Invalidate();
        }

        public override void Save(BinaryWriter w)
        {
            base.Save(w);
            w.Write((int)m_direction);
        }

        public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion, compiledBinaries);
            // Reads the direction in the same order Save writes it, right after the base data.
            m_direction = (aaSizeDirectionType)r.ReadInt32();
        }

        public override void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            base.Save(doc, node, eFormat);
            if (doc != null && node != null && (eFormat & aaXMLFormat.NonLocalizable) != 0)
                AppendValue(doc, node, m_xmlElement_Direction, m_direction.ToString());
        }

        public override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            string value = node != null ? ReadValue(node, m_xmlElement_Direction) : null;
            // A missing Direction element keeps the current direction; Enum.Parse ignores case and
            // throws on an unknown name.
            if (value != null)
                m_direction = (aaSizeDirectionType)Enum.Parse(typeof(aaSizeDirectionType), value, true);
        }
    }
}
