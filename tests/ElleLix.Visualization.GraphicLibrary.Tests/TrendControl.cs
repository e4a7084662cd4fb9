using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicLibrary.Tests
{
    /// <summary>
    /// A vendor's client control, as a graphic embeds it: a few settings of the kinds a control
    /// has (text, color, number, a value type with members, a list).
    /// </summary>
    public class TrendControl : UserControl
    {
        public string Title { get; set; } = "Trend";

        public Color PenColor { get; set; } = Color.Blue;

        public int Span { get; set; } = 60;

        public Size Limits { get; set; } = new Size(0, 100);

        public List<string> Pens { get; } = new List<string>();
    }
}
