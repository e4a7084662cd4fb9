/*
 * Holds a hatch style and two colors, builds a GDI+ hatch brush from them for drawing, and writes
 * and reads them in binary and XML form. The color fields are never null through the setters,
 * which fall back to black and white. Colors are also reached by number through GetColor and
 * SetColor (1 for fore, 2 for back). The binary Save and Load must keep the same field order,
 * after the base class data.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// A fill of a hatch pattern: the pattern drawn in the fore color over the back color.
    /// </summary>
    public class aaPatternFill : aaFillBase
    {
        private aaColor m_foreColor = aaColor.Black;
        private aaColor m_backColor = aaColor.White;

        public aaPatternFill()
        {
        }

        public aaPatternFill(HatchStyle patternType, aaColor foreColor, aaColor backColor)
        {
            PatternType = patternType;
            ForeColor = foreColor;
            BackColor = backColor;
        }

        public override aaFillType FillType
        {
            get { return aaFillType.Pattern; }
        }

        public HatchStyle PatternType { get; set; }

        public aaColor ForeColor
        {
            get { return m_foreColor; }
            // A null value falls back to black, so CreateBrush and Save can read RGBAColor without
            // a null check.
            set { m_foreColor = value ?? aaColor.Black; }
        }

        public aaColor BackColor
        {
            get { return m_backColor; }
            // A null value falls back to white, for the same reason as ForeColor.
            set { m_backColor = value ?? aaColor.White; }
        }

        internal override Color GetColor(int number)
        {
            // Number 1 is the fore color and 2 the back color; any other number gives Color.Empty,
            // and SetColor ignores it.
            return number == 1 ? m_foreColor.RGBAColor : (number == 2 ? m_backColor.RGBAColor : Color.Empty);
        }

        internal override void SetColor(int number, Color color)
        {
            if (number == 1)
                m_foreColor = new aaColor(color);
            else if (number == 2)
                m_backColor = new aaColor(color);
        }

        internal override Brush CreateBrush(RectangleF rect)
        {
            // A new brush is made on each call; it is IDisposable, so the caller disposes of it.
            return new HatchBrush(PatternType, Paint(m_foreColor.RGBAColor), Paint(m_backColor.RGBAColor));
        }

        public override aaFillBase Clone()
        {
            // Transparency is set apart because the constructor does not take it.
            aaPatternFill copy = new aaPatternFill(PatternType, new aaColor(m_foreColor), new aaColor(m_backColor));
            copy.Transparency = Transparency;
            return copy;
        }

        internal override void Save(BinaryWriter w)
        {
            base.Save(w);
            // The order written here, pattern as an int, then fore and back as ARGB ints, is the
            // order Load reads back.
            w.Write((int)PatternType);
            w.Write(m_foreColor.RGBAColor.ToArgb());
            w.Write(m_backColor.RGBAColor.ToArgb());
        }

        internal override void Load(BinaryReader r, uint graphicVersion)
        {
            base.Load(r, graphicVersion);
            PatternType = (HatchStyle)r.ReadInt32();
            m_foreColor = new aaColor(Color.FromArgb(r.ReadInt32()));
            m_backColor = new aaColor(Color.FromArgb(r.ReadInt32()));
        }

        internal override void Save(XmlDocument doc, XmlNode node)
        {
            base.Save(doc, node);
            SetAttribute(doc, node, "PatternType", PatternType.ToString());
            SetAttribute(doc, node, "ForeColor", aaColor.ColorToXML(m_foreColor.RGBAColor, true));
            SetAttribute(doc, node, "BackColor", aaColor.ColorToXML(m_backColor.RGBAColor, true));
        }

        internal override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            string value;
            // A missing attribute keeps the current value; Enum.Parse ignores case and throws on a
            // name HatchStyle lacks.
            if ((value = GetAttribute(node, "PatternType")) != null)
                PatternType = (HatchStyle)Enum.Parse(typeof(HatchStyle), value, true);
            if ((value = GetAttribute(node, "ForeColor")) != null)
                m_foreColor = new aaColor(aaColor.ColorFromXML(value));
            if ((value = GetAttribute(node, "BackColor")) != null)
                m_backColor = new aaColor(aaColor.ColorFromXML(value));
        }
    }
}
