namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// How an area, a line or a text is painted: no fill, or a solid, gradient, pattern or
    /// texture fill with its colors and a transparency from 0 (opaque) to 100 (invisible).
    /// </summary>
    public class aaFillStyle : IDisposable
    {
        private const string m_xmlAttribute_FillType = "FillType";

        private aaFillType m_fillType = aaFillType.Solid;
        private aaFillBase m_fill = new aaSolidFill();
        private int m_version;

        public aaFillStyle()
        {
        }

        public aaFillStyle(aaColor color)
            : this(color, 0)
        {
        }

        public aaFillStyle(aaColor color, int transparency)
        {
            m_fill = new aaSolidFill(color, (byte)Math.Max(0, Math.Min(100, transparency)));
        }

        /// <summary>
        /// A fill style of the given type with its default fill (black for a solid fill).
        /// </summary>
        public aaFillStyle(aaFillType fillType)
        {
            m_fillType = fillType;
            m_fill = aaFillBase.Create(fillType);
        }

        /// <summary>
        /// A fill style that paints with a copy of the given fill.
        /// </summary>
        public aaFillStyle(aaGradientFill gradientFill)
            : this((aaFillBase)gradientFill)
        {
        }

        public aaFillStyle(aaPatternFill patternFill)
            : this((aaFillBase)patternFill)
        {
        }

        public aaFillStyle(aaTextureFill textureFill)
            : this((aaFillBase)textureFill)
        {
        }

        private aaFillStyle(aaFillBase fill)
        {
            m_fill = fill.Clone();
            m_fillType = fill.FillType;
        }

        public aaFillStyle(BinaryReader r, uint graphicVersion)
        {
            Load(r, graphicVersion);
        }

        /// <summary>
        /// The kind of fill; setting another kind makes a fill of that kind with the same first
        /// color and transparency.
        /// </summary>
        public aaFillType FillType
        {
            get { return m_fillType; }
            set
            {
                if (value == m_fillType)
                    return;
                m_version++;
                Color color = Color1;
                int transparency = Transparency;
                if (m_fill != null)
                    m_fill.Dispose();
                m_fillType = value;
                m_fill = aaFillBase.Create(value);
                if (m_fill != null)
                {
                    m_fill.SetColor(1, color);
                    m_fill.Transparency = (byte)transparency;
                }
            }
        }

        public aaSolidFill SolidFill
        {
            get { return m_fill as aaSolidFill; }
        }

        public aaGradientFill GradientFill
        {
            get { return m_fill as aaGradientFill; }
        }

        public aaPatternFill PatternFill
        {
            get { return m_fill as aaPatternFill; }
        }

        public aaTextureFill TextureFill
        {
            get { return m_fill as aaTextureFill; }
        }

        /// <summary>
        /// The color of a solid fill, and the first color of the other fill types.
        /// </summary>
        [Browsable(false)]
        public Color Color
        {
            get { return Color1; }
            set { Color1 = value; }
        }

        /// <summary>
        /// The first color of the fill: a solid fill's color, a gradient's first stop, a
        /// pattern's fore color. Color.Empty where the fill has none.
        /// </summary>
        [TypeConverter(aaGraphicElement.EditorTypes + "aaColorTypeConverter" + aaGraphicElement.EditorAssembly),
         Editor(aaGraphicElement.EditorTypes + "aaColorTypeEditor" + aaGraphicElement.EditorAssembly, typeof(UITypeEditor))]
        public Color Color1
        {
            get { return m_fill != null ? m_fill.GetColor(1) : Color.Empty; }
            set { if (m_fill != null) m_fill.SetColor(1, value); m_version++; }
        }

        /// <summary>
        /// The second color: a gradient's second stop, a pattern's back color.
        /// </summary>
        [TypeConverter(aaGraphicElement.EditorTypes + "aaColorTypeConverter" + aaGraphicElement.EditorAssembly),
         Editor(aaGraphicElement.EditorTypes + "aaColorTypeEditor" + aaGraphicElement.EditorAssembly, typeof(UITypeEditor))]
        public Color Color2
        {
            get { return m_fill != null ? m_fill.GetColor(2) : Color.Empty; }
            set { if (m_fill != null) m_fill.SetColor(2, value); m_version++; }
        }

        /// <summary>
        /// The third color: a three-color gradient's last stop.
        /// </summary>
        [TypeConverter(aaGraphicElement.EditorTypes + "aaColorTypeConverter" + aaGraphicElement.EditorAssembly),
         Editor(aaGraphicElement.EditorTypes + "aaColorTypeEditor" + aaGraphicElement.EditorAssembly, typeof(UITypeEditor))]
        public Color Color3
        {
            get { return m_fill != null ? m_fill.GetColor(3) : Color.Empty; }
            set { if (m_fill != null) m_fill.SetColor(3, value); m_version++; }
        }

        [TypeConverter(aaGraphicElement.EditorTypes + "aaTransparencyTypeConverter" + aaGraphicElement.EditorAssembly)]
        public int Transparency
        {
            get { return m_fill != null ? m_fill.Transparency : 0; }
            set { if (m_fill != null) m_fill.Transparency = (byte)Math.Max(0, Math.Min(100, value)); m_version++; }
        }

        /// <summary>
        /// Turns a gradient, pattern or texture fill into a solid fill of its first color.
        /// </summary>
        public void ConvertToSolidColor()
        {
            if (m_fillType != aaFillType.NoFill && m_fillType != aaFillType.Solid)
            {
                aaSolidFill solid = new aaSolidFill(new aaColor(Color1), (byte)Transparency);
                m_fill.Dispose();
                m_fill = solid;
                m_fillType = aaFillType.Solid;
                m_version++;
            }
        }

        /// <summary>
        /// Counts the changes made through the fill style, so that a brush made from it can tell
        /// it is out of date.
        /// </summary>
        internal int Version
        {
            get { return m_version; }
        }

        /// <summary>
        /// A brush that paints the fill over the given rectangle; null for no fill.
        /// </summary>
        internal Brush CreateBrush(RectangleF rect)
        {
            return m_fill != null ? m_fill.CreateBrush(rect) : null;
        }

        public aaFillStyle Clone()
        {
            aaFillStyle copy = (aaFillStyle)MemberwiseClone();
            copy.m_fill = m_fill != null ? m_fill.Clone() : null;
            return copy;
        }

        public void Dispose()
        {
            if (m_fill != null)
                m_fill.Dispose();
        }

        public void Save(BinaryWriter w)
        {
            w.Write((int)m_fillType);
            if (m_fill != null)
                m_fill.Save(w);
        }

        public void Load(BinaryReader r, uint graphicVersion)
        {
            m_version++;
            m_fillType = (aaFillType)r.ReadInt32();
            m_fill = aaFillBase.Create(m_fillType);
            if (m_fill != null)
                m_fill.Load(r, graphicVersion);
        }

        /// <summary>
        /// Writes the fill type and the fill's settings as attributes (and child nodes) of the
        /// node.
        /// </summary>
        public void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            aaFillBase.SetAttribute(doc, node, m_xmlAttribute_FillType, m_fillType.ToString());
            if (m_fill != null)
                m_fill.Save(doc, node);
        }

        public void Load(XmlNode node, uint graphicVersion)
        {
            m_version++;
            string fillType = aaFillBase.GetAttribute(node, m_xmlAttribute_FillType);
            if (fillType != null)
                m_fillType = (aaFillType)Enum.Parse(typeof(aaFillType), fillType, true);
            m_fill = aaFillBase.Create(m_fillType);
            if (m_fill != null)
                m_fill.Load(node, graphicVersion);
        }
    }
}
