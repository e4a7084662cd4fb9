namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Drawing;
    using System.Globalization;

    /// <summary>
    /// A color of the graphic library, with its text form for XML ("#AARRGGBB" or "#RRGGBB").
    /// </summary>
    public class aaColor : IDisposable
    {
        public static aaColor White { get { return new aaColor(System.Drawing.Color.White); } }

        public static aaColor Black { get { return new aaColor(System.Drawing.Color.Black); } }

        public aaColor(Color color)
        {
            this.Color = color;
        }

        public Color Color { get; set; }

        /// <summary>
        /// The color with its alpha channel.
        /// </summary>
        public Color RGBAColor
        {
            get { return Color; }
        }

        public void Dispose()
        {
        }

        public static implicit operator Color(aaColor color)
        {
            return color == null ? System.Drawing.Color.Empty : color.Color;
        }

        /// <summary>
        /// Writes a color as "#RRGGBB", or "#AARRGGBB" when the alpha channel is kept.
        /// </summary>
        public static string ColorToXML(Color color, bool withAlpha)
        {
            return withAlpha
                ? string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B)
                : string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
        }

        /// <summary>
        /// Reads a color written by ColorToXML; a known color name is accepted too.
        /// </summary>
        public static Color ColorFromXML(string text)
        {
            if (string.IsNullOrEmpty(text))
                return System.Drawing.Color.Empty;
            text = text.Trim();
            if (text.StartsWith("#", StringComparison.Ordinal))
            {
                uint value = uint.Parse(text.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                if (text.Length <= 7)
                    value |= 0xFF000000;
                return System.Drawing.Color.FromArgb(unchecked((int)value));
            }
            return System.Drawing.Color.FromName(text);
        }
    }
}
