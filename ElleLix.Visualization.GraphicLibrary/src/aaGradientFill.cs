/*
 * Holds a gradient fill's settings and its stops, and builds from them a GDI+ brush for a given
 * area: a path-gradient brush over an ellipse or the rectangle for the radial and point-based
 * types, otherwise a linear brush at 0, 90 degrees or the custom angle. CreateBrush takes the end
 * colors from the first and last stop and leaves the blend between them to SetBlend, which uses
 * every stop when there are more than two and a bell or triangle curve otherwise. The settings are
 * written and read in one fixed binary order and as XML attributes with a child element per stop.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// A fill that blends two or three colors (its gradient stops) across an area or from its
    /// middle outwards. Two colors blend along a bell or a triangle with its peak at the peak
    /// position; three colors blend through each stop.
    /// </summary>
    public class aaGradientFill : aaFillBase
    {
        private const string m_xmlElement_Stop = "GradientStop";
        private const string m_xmlAttribute_Color = "Color";
        private const string m_xmlAttribute_Position = "Position";

        /// <summary>
        /// Numbered from 1 by GetColor and SetColor; the first and last stop give a brush's end
        /// colors.
        /// </summary>
        private aaGradientStop[] m_gradientStops;

        /// <summary>
        /// Black at the start to white at the end, running horizontally.
        /// </summary>
        public aaGradientFill()
            : this(aaGradientType.Horizontal, new[] { new aaGradientStop(aaColor.Black, 0f), new aaGradientStop(aaColor.White, 1f) })
        {
        }

        public aaGradientFill(aaGradientType gradientType, aaGradientStop[] gradientStops)
        {
            GradientType = gradientType;
            GradientStops = gradientStops;
        }

        public override aaFillType FillType
        {
            get { return aaFillType.Gradient; }
        }

        /// <summary>
        /// The colors of the gradient in the order they are passed.
        /// </summary>
        public aaGradientStop[] GradientStops
        {
            get { return m_gradientStops; }
            // A null value becomes an empty array, so other members read Length without a null
            // check.
            set { m_gradientStops = value ?? new aaGradientStop[0]; }
        }

        public aaGradientType GradientType { get; set; }

        public aaGradientVariant GradientVariant { get; set; }

        public aaGradientShape GradientShape { get; set; }

        /// <summary>
        /// True for a gradient of one color and a brighter or darker shade of it.
        /// </summary>
        public bool OneColorOption { get; set; }

        /// <summary>
        /// Where along the gradient the second color is strongest, from 0 to 1.
        /// </summary>
        public float PeakPosition { get; set; } = 1f;

        /// <summary>
        /// How much of the second color is reached at the peak, from 0 to 1.
        /// </summary>
        public float FallOffRate { get; set; } = 1f;

        /// <summary>
        /// The angle in degrees a Custom gradient runs at.
        /// </summary>
        public float Angle { get; set; }

        /// <summary>
        /// Where the middle of a radial or point-based gradient lies, as a share of the area's
        /// size away from the area's middle (0, 0 is the middle).
        /// </summary>
        public PointF CenterPoint { get; set; }

        /// <summary>
        /// How far the first color of a radial or point-based gradient spreads from the middle,
        /// as a share of the area's width and height.
        /// </summary>
        public PointF FocusScale { get; set; }

        public bool GammaCorrection { get; set; }

        /// <summary>
        /// The stops as a blend of colors (as painted) and positions, the first at 0 and the
        /// last at 1.
        /// </summary>
        public ColorBlend ColorBlend
        {
            get
            {
                ColorBlend blend = new ColorBlend(m_gradientStops.Length);
                for (int i = 0; i < m_gradientStops.Length; i++)
                {
                    blend.Colors[i] = Paint(m_gradientStops[i].Color.RGBAColor);
                    // A GDI+ color blend must start at 0 and end at 1, so the end stops' own
                    // positions are replaced and only the middle ones kept: stops at 0.1, 0.4 and
                    // 0.8 give positions 0, 0.4 and 1.
                    blend.Positions[i] = i == 0 ? 0f : (i == m_gradientStops.Length - 1 ? 1f : m_gradientStops[i].Position);
                }
                return blend;
            }
        }

        internal override Color GetColor(int number)
        {
            // number is 1-based: with two stops, 1 and 2 give their colors while 0 or 3 give
            // Color.Empty, and SetColor ignores such numbers.
            return number >= 1 && number <= m_gradientStops.Length ? m_gradientStops[number - 1].Color.RGBAColor : Color.Empty;
        }

        internal override void SetColor(int number, Color color)
        {
            if (number >= 1 && number <= m_gradientStops.Length)
                m_gradientStops[number - 1].Color = new aaColor(color);
        }

        internal override Brush CreateBrush(RectangleF rect)
        {
            // Without stops there are no end colors, so a transparent brush is returned.
            if (m_gradientStops.Length == 0)
                return new SolidBrush(Color.Transparent);
            // GDI+ gradient brushes cannot be built for a rectangle with no width or height, so
            // each side is at least 1.
            rect.Width = Math.Max(rect.Width, 1f);
            rect.Height = Math.Max(rect.Height, 1f);
            Color first = Paint(m_gradientStops[0].Color.RGBAColor);
            Color last = Paint(m_gradientStops[m_gradientStops.Length - 1].Color.RGBAColor);

            if (GradientType == aaGradientType.RadialCenter || GradientType == aaGradientType.PointBased)
            {
                // The path only outlines the brush while it is built; it is disposed on leaving
                // the block, while the brush is returned.
                using (GraphicsPath path = new GraphicsPath())
                {
                    if (GradientType == aaGradientType.RadialCenter)
                        path.AddEllipse(rect);
                    else
                        path.AddRectangle(rect);
                    PathGradientBrush brush = new PathGradientBrush(path);
                    // CenterPoint moves the middle by shares of the size: a 200 x 100 area at 0,0
                    // with CenterPoint 0.25, -0.5 puts the center at 150, 0.
                    brush.CenterPoint = new PointF(rect.X + rect.Width / 2f + CenterPoint.X * rect.Width,
                                                   rect.Y + rect.Height / 2f + CenterPoint.Y * rect.Height);
                    brush.CenterColor = first;
                    // The first stop's color fills the center and the last stop's color the whole
                    // outline.
                    brush.SurroundColors = new[] { last };
                    brush.FocusScales = FocusScale;
                    SetBlend(brush);
                    return brush;
                }
            }

            // Only linear types get here: Vertical runs at 90 degrees, Custom at Angle, and
            // Horizontal or any other value at 0.
            float angle = GradientType == aaGradientType.Vertical ? 90f : (GradientType == aaGradientType.Custom ? Angle : 0f);
            LinearGradientBrush linear = new LinearGradientBrush(rect, first, last, angle);
            // Gamma correction is set only on this linear brush; the path brush above does not get
            // it.
            linear.GammaCorrection = GammaCorrection;
            SetBlend(linear);
            return linear;
        }

        private void SetBlend(Brush brush)
        {
            PathGradientBrush path = brush as PathGradientBrush;
            LinearGradientBrush linear = brush as LinearGradientBrush;
            // With three or more stops every stop shapes the blend and GradientShape, PeakPosition
            // and FallOffRate go unused; with fewer, the stops' positions go unused and the curve
            // decides the blend.
            if (m_gradientStops.Length > 2)
            {
                // CreateBrush builds only these two brush types, so a brush that is not a path
                // brush is taken as linear.
                if (path != null)
                    path.InterpolationColors = ColorBlend;
                else
                    linear.InterpolationColors = ColorBlend;
            }
            else if (GradientShape == aaGradientShape.Bell)
            {
                // PeakPosition is where the last color is strongest and FallOffRate how much of it
                // is reached there: 0.5 and 1 blend from the first color at both ends to the last
                // color in the middle, while the defaults 1 and 1 blend straight from first to
                // last.
                if (path != null)
                    path.SetSigmaBellShape(PeakPosition, FallOffRate);
                else
                    linear.SetSigmaBellShape(PeakPosition, FallOffRate);
            }
            else
            {
                if (path != null)
                    path.SetBlendTriangularShape(PeakPosition, FallOffRate);
                else
                    linear.SetBlendTriangularShape(PeakPosition, FallOffRate);
            }
        }

        public override aaFillBase Clone()
        {
            aaGradientFill copy = (aaGradientFill)MemberwiseClone();
            // MemberwiseClone would share the stop array and its stop objects, so the copy gets
            // new ones; otherwise SetColor on the copy would change this fill too.
            copy.m_gradientStops = new aaGradientStop[m_gradientStops.Length];
            for (int i = 0; i < m_gradientStops.Length; i++)
                copy.m_gradientStops[i] = new aaGradientStop(new aaColor(m_gradientStops[i].Color), m_gradientStops[i].Position);
            return copy;
        }

        internal override void Save(BinaryWriter w)
        {
            // The base settings come first and Load reads them first too; every field after
            // follows one order that Load mirrors, so the two must change together.
            base.Save(w);
            w.Write((int)GradientType);
            w.Write((int)GradientVariant);
            w.Write((int)GradientShape);
            w.Write(OneColorOption);
            w.Write(PeakPosition);
            w.Write(FallOffRate);
            w.Write(Angle);
            w.Write(CenterPoint.X);
            w.Write(CenterPoint.Y);
            w.Write(FocusScale.X);
            w.Write(FocusScale.Y);
            w.Write(GammaCorrection);
            // The count goes before the stops so Load can size the array before reading each ARGB
            // color and position.
            w.Write(m_gradientStops.Length);
            foreach (aaGradientStop stop in m_gradientStops)
            {
                w.Write(stop.Color.RGBAColor.ToArgb());
                w.Write(stop.Position);
            }
        }

        internal override void Load(BinaryReader r, uint graphicVersion)
        {
            base.Load(r, graphicVersion);
            GradientType = (aaGradientType)r.ReadInt32();
            GradientVariant = (aaGradientVariant)r.ReadInt32();
            GradientShape = (aaGradientShape)r.ReadInt32();
            OneColorOption = r.ReadBoolean();
            PeakPosition = r.ReadSingle();
            FallOffRate = r.ReadSingle();
            Angle = r.ReadSingle();
            CenterPoint = new PointF(r.ReadSingle(), r.ReadSingle());
            FocusScale = new PointF(r.ReadSingle(), r.ReadSingle());
            GammaCorrection = r.ReadBoolean();
            m_gradientStops = new aaGradientStop[r.ReadInt32()];
            for (int i = 0; i < m_gradientStops.Length; i++)
                m_gradientStops[i] = new aaGradientStop(new aaColor(Color.FromArgb(r.ReadInt32())), r.ReadSingle());
        }

        internal override void Save(XmlDocument doc, XmlNode node)
        {
            base.Save(doc, node);
            SetAttribute(doc, node, "GradientType", GradientType.ToString());
            SetAttribute(doc, node, "GradientVariant", GradientVariant.ToString());
            SetAttribute(doc, node, "GradientShape", GradientShape.ToString());
            SetAttribute(doc, node, "OneColorOption", XmlConvert.ToString(OneColorOption));
            SetAttribute(doc, node, "PeakPosition", XmlConvert.ToString(PeakPosition));
            SetAttribute(doc, node, "FallOffRate", XmlConvert.ToString(FallOffRate));
            SetAttribute(doc, node, "Angle", XmlConvert.ToString(Angle));
            // Points are written as "x,y" with the invariant culture, e.g. "0.25,-0.5", so the
            // separating comma is never a decimal separator; ParsePoint reads this back.
            SetAttribute(doc, node, "CenterPoint", string.Format(CultureInfo.InvariantCulture, "{0},{1}", CenterPoint.X, CenterPoint.Y));
            SetAttribute(doc, node, "FocusScale", string.Format(CultureInfo.InvariantCulture, "{0},{1}", FocusScale.X, FocusScale.Y));
            SetAttribute(doc, node, "GammaCorrection", XmlConvert.ToString(GammaCorrection));
            // Each stop becomes a child element of the node, in stop order, holding its color and
            // position.
            foreach (aaGradientStop stop in m_gradientStops)
            {
                XmlNode stopNode = node.AppendChild(doc.CreateElement(m_xmlElement_Stop));
                SetAttribute(doc, stopNode, m_xmlAttribute_Color, aaColor.ColorToXML(stop.Color.RGBAColor, true));
                SetAttribute(doc, stopNode, m_xmlAttribute_Position, XmlConvert.ToString(stop.Position));
            }
        }

        internal override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            string value;
            // A missing attribute keeps the current value, so a node with only GradientType keeps
            // the other settings as they were.
            if ((value = GetAttribute(node, "GradientType")) != null)
                GradientType = (aaGradientType)Enum.Parse(typeof(aaGradientType), value, true);
            if ((value = GetAttribute(node, "GradientVariant")) != null)
                GradientVariant = (aaGradientVariant)Enum.Parse(typeof(aaGradientVariant), value, true);
            if ((value = GetAttribute(node, "GradientShape")) != null)
                GradientShape = (aaGradientShape)Enum.Parse(typeof(aaGradientShape), value, true);
            if ((value = GetAttribute(node, "OneColorOption")) != null)
                OneColorOption = XmlConvert.ToBoolean(value);
            if ((value = GetAttribute(node, "PeakPosition")) != null)
                PeakPosition = XmlConvert.ToSingle(value);
            if ((value = GetAttribute(node, "FallOffRate")) != null)
                FallOffRate = XmlConvert.ToSingle(value);
            if ((value = GetAttribute(node, "Angle")) != null)
                Angle = XmlConvert.ToSingle(value);
            if ((value = GetAttribute(node, "CenterPoint")) != null)
                CenterPoint = ParsePoint(value);
            if ((value = GetAttribute(node, "FocusScale")) != null)
                FocusScale = ParsePoint(value);
            if ((value = GetAttribute(node, "GammaCorrection")) != null)
                GammaCorrection = XmlConvert.ToBoolean(value);
            XmlNodeList stops = node.SelectNodes(m_xmlElement_Stop);
            // Stops are replaced only when the node has stop children; without any, the current
            // stops stay.
            if (stops.Count > 0)
            {
                m_gradientStops = new aaGradientStop[stops.Count];
                for (int i = 0; i < stops.Count; i++)
                    m_gradientStops[i] = new aaGradientStop(new aaColor(aaColor.ColorFromXML(GetAttribute(stops[i], m_xmlAttribute_Color))),
                                                            XmlConvert.ToSingle(GetAttribute(stops[i], m_xmlAttribute_Position)));
            }
        }

        private static PointF ParsePoint(string text)
        {
            // Splits at the comma Save writes and parses both halves invariantly: "0.25,-0.5"
            // becomes the point 0.25, -0.5.
            string[] parts = text.Split(',');
            return new PointF(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture));
        }
    }
}
