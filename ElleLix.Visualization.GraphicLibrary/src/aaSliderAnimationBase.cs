/*
 * Turns a location animation into a draggable slider along one axis. OnMouseDown records where a
 * left-button drag began and the scaled value at that moment. OnMouseUp uses that state to work
 * out the dropped position, clamps it to the movement range, applies it, and writes the matching
 * value to the expression's first data source. The slider type picks the axis through
 * IsHorizontal. The slider type and the cursor anchor are stored after the base class's data in
 * binary and XML form.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// A location animation the user can drag: the element shows the value of its reference like
    /// a location animation, and when the user drags it along its axis (within its movement) and
    /// lets go, the value of the place it is dropped at is written to the reference. With a
    /// cursor anchor the element's start, centre or end follows the mouse; without one the
    /// element moves as far as the mouse did.
    /// </summary>
    public abstract class aaSliderAnimationBase : aaLocationAnimationBase
    {
        private const string m_xmlElement_SliderType = "SliderType";
        private const string m_xmlElement_CursorAnchor = "CursorAnchor";

        private aaSliderType m_sliderType;
        private aaSliderCursorAnchorType m_cursorAnchor;
        /// <summary>
        /// Drag state: set by OnMouseDown and read once by OnMouseUp, which acts only while
        /// m_dragging is set.
        /// </summary>
        private System.Drawing.Point m_mouseDownPoint;
        private double m_mouseDownMovement;
        private bool m_dragging;

        protected aaSliderAnimationBase(aaGraphicElement graphicElement, aaSliderType sliderType)
            : base(graphicElement)
        {
            m_sliderType = sliderType;
        }

        public aaSliderType SliderType
        {
            get { return m_sliderType; }
            set { m_sliderType = value; MarkContainerAsModified(); }
        }

        public aaSliderCursorAnchorType CursorAnchor
        {
            get { return m_cursorAnchor; }
            set { m_cursorAnchor = value; MarkContainerAsModified(); }
        }

        protected override bool IsHorizontal
        {
            get { return m_sliderType == aaSliderType.Horizontal; }
        }

        public override bool SupportsMouseEvents
        {
            get { return true; }
        }

        public override bool SupportsMouseDownEvents
        {
            get { return true; }
        }

        internal override bool OnMouseDown(aaGraphicContainer p_container, aaGraphicElement ge, Form parentForm, MouseEventArgs e)
        {
            // Other buttons leave the drag state untouched.
            if (e.Button != MouseButtons.Left)
                return false;
            m_dragging = true;
            m_mouseDownPoint = e.Location;
            // Without a cursor anchor, the drop position is this value plus the mouse offset:
            // value 20, down at X 100 and up at X 130 gives movement 50.
            m_mouseDownMovement = m_scaledValue;
            return true;
        }

        /// <summary>
        /// Drops the element where the mouse went up and writes the value of that place.
        /// </summary>
        internal override bool OnMouseUp(aaGraphicContainer p_container, aaGraphicElement ge, Form parentForm, MouseEventArgs e)
        {
            if (!m_dragging)
                return false;
            // Cleared first, so a failed number check below still ends the drag.
            m_dragging = false;
            double up, down, top, bottom;
            // If any of the four settings can't be read as a number, nothing moves and nothing is
            // written.
            if (!TryGetNumber(MoveUp, out up) || !TryGetNumber(MoveDown, out down) || !TryGetNumber(ValueTop, out top) || !TryGetNumber(ValueBottom, out bottom))
                return false;
            double movement;
            if (m_cursorAnchor == aaSliderCursorAnchorType.NotDefined)
            {
                movement = m_mouseDownMovement + (IsHorizontal ? e.X - m_mouseDownPoint.X : e.Y - m_mouseDownPoint.Y);
            }
            else
            {
                // The anchor point of the element goes to the mouse.
                aaRectangleStruct baseRect = m_graphicElement.m_baseRect;
                float size = IsHorizontal ? baseRect.Width : baseRect.Height;
                // With X 50, width 40 and a Center anchor, anchor is 20; a mouse up at X 120 gives
                // movement 120 - 70 = 50, which puts the element's centre under the mouse.
                float anchor = m_cursorAnchor == aaSliderCursorAnchorType.Start ? 0f : (m_cursorAnchor == aaSliderCursorAnchorType.Center ? size / 2f : size);
                movement = IsHorizontal ? e.X - (baseRect.X + anchor) : e.Y - (baseRect.Y + anchor);
            }
            // MoveUp is negated, so it bounds movement against the axis, while MoveDown bounds
            // movement along it.
            m_scaledValue = Clamp(movement, -up, down);
            m_hasScaledValue = true;
            Apply();

            aaExpression expression = Expression;
            // Without a data source the element still moves but no value is written, and the event
            // still counts as handled.
            if (expression.m_dataSourceList == null || expression.m_dataSourceList.Count == 0)
                return true;
            // Only the first data source receives the value.
            aaDataSource dataSource = (aaDataSource)expression.m_dataSourceList[0];
            aaQuality quality = new aaQuality();
            DateTime timeStamp = DateTime.MinValue;
            // The movement and its range, together with ValueTop and ValueBottom, go through
            // wwScaledValue to give the value written.
            double value = wwScaledValue(m_scaledValue, -up, down, top, bottom);
            m_graphicElement.WriteData(dataSource.m_dataSourceID, new aaData(value), ref quality, ref timeStamp, m_graphicElement, 0, null);
            return true;
        }

        public override void Save(BinaryWriter w)
        {
            base.Save(w);
            w.Write((int)m_sliderType);
            // Load reads these two integers back in the same order.
            w.Write((int)m_cursorAnchor);
        }

        public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion, compiledBinaries);
            m_sliderType = (aaSliderType)r.ReadInt32();
            m_cursorAnchor = (aaSliderCursorAnchorType)r.ReadInt32();
        }

        public override void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            base.Save(doc, node, eFormat);
            // Both settings are written only for the NonLocalizable format.
            if (doc == null || node == null || (eFormat & aaXMLFormat.NonLocalizable) == 0)
                return;
            AppendValue(doc, node, m_xmlElement_SliderType, m_sliderType.ToString());
            AppendValue(doc, node, m_xmlElement_CursorAnchor, m_cursorAnchor.ToString());
        }

        public override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            if (node == null)
                return;
            // Each missing element keeps its current setting; Enum.Parse ignores case.
            string value = ReadValue(node, m_xmlElement_SliderType);
            if (value != null)
                m_sliderType = (aaSliderType)Enum.Parse(typeof(aaSliderType), value, true);
            value = ReadValue(node, m_xmlElement_CursorAnchor);
            if (value != null)
                m_cursorAnchor = (aaSliderCursorAnchorType)Enum.Parse(typeof(aaSliderCursorAnchorType), value, true);
        }
    }
}
