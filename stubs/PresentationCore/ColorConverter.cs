// Stand-in for System.Windows.Media.ColorConverter of WPF's PresentationCore (Mono has none): hex colour strings only.
namespace System.Windows.Media
{
    using System.Globalization;

    public class ColorConverter
    {
        /// <summary>
        /// Reads #RGB, #ARGB, #RRGGBB or #AARRGGBB (a missing alpha is opaque) and returns a boxed Color; null gives
        /// null, and any other text throws FormatException.
        /// </summary>
        public static object ConvertFromString(string value)
        {
            if (value == null)
                return null;
            string hex = value.Trim();
            uint n;
            if (!hex.StartsWith("#") || !uint.TryParse(hex.Substring(1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out n))
                throw new FormatException("Token is not valid.");
            switch (hex.Length - 1)
            {
                case 3:
                case 4:
                    // One digit per channel, doubled: #F80 is #FF8800.
                    byte a4 = hex.Length == 5 ? (byte)(((n >> 12) & 0xf) * 0x11) : (byte)0xff;
                    return Color.FromArgb(a4, (byte)(((n >> 8) & 0xf) * 0x11), (byte)(((n >> 4) & 0xf) * 0x11), (byte)((n & 0xf) * 0x11));
                case 6:
                    return Color.FromArgb(0xff, (byte)(n >> 16), (byte)(n >> 8), (byte)n);
                case 8:
                    return Color.FromArgb((byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n);
            }
            throw new FormatException("Token is not valid.");
        }
    }
}
