/*
 * Holds a single color for filling an element. It serves that color as color number 1, as a solid
 * brush, and in binary and XML form after the base fill's data.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Drawing;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// A fill of one color.
    /// </summary>
    public class aaSolidFill : aaFillBase
    {
        private const string m_xmlAttribute_Color = "Color";

        /// <summary>
        /// Black until set; assigning null through Color also gives Black.
        /// </summary>
        private aaColor m_color = aaColor.Black;

        public aaSolidFill()
        {
        }

        public aaSolidFill(aaColor color, byte transparency)
        {
            m_color = new aaColor(color);
            Transparency = transparency;
        }

        public override aaFillType FillType
        {
            get { return aaFillType.Solid; }
        }

        public aaColor Color
        {
            get { return m_color; }
            set { m_color = value ?? aaColor.Black; }
        }

        internal override System.Drawing.Color GetColor(int number)
        {
            // Only number 1 exists; any other number yields Color.Empty.
            return number == 1 ? m_color.RGBAColor : System.Drawing.Color.Empty;
        }

        internal override void SetColor(int number, System.Drawing.Color color)
        {
            // Other numbers are ignored.
            if (number == 1)
                m_color = new aaColor(color);
        }

        internal override Brush CreateBrush(RectangleF rect)
        {
            // The rectangle is not needed, as one color covers any area.
            return new SolidBrush(Paint(m_color.RGBAColor));
        }

        public override aaFillBase Clone()
        {
            // The constructor wraps the color in a new aaColor, so the clone does not share this
            // instance.
            return new aaSolidFill(m_color, Transparency);
        }

        internal override void Save(BinaryWriter w)
        {
            base.Save(w);
            // Written as one ARGB integer, alpha included; Load reads it back after the base data
            // in the same order.
            w.Write(m_color.RGBAColor.ToArgb());
        }

        internal override void Load(BinaryReader r, uint graphicVersion)
        {
            base.Load(r, graphicVersion);
            m_color = new aaColor(System.Drawing.Color.FromArgb(r.ReadInt32()));
        }

        internal override void Save(XmlDocument doc, XmlNode node)
        {
            base.Save(doc, node);
            SetAttribute(doc, node, m_xmlAttribute_Color, aaColor.ColorToXML(m_color.RGBAColor, true));
        }

        internal override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            string value = GetAttribute(node, m_xmlAttribute_Color);
            // A missing Color attribute keeps the current color.
            if (value != null)
                m_color = new aaColor(aaColor.ColorFromXML(value));
        }
    }
}
