using System.Drawing;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// A small borderless window beside the mouse that shows the color under it while the
    /// eyedropper picks a color from the screen.
    /// </summary>
    public class aaFloatingColorSwatch : Form
    {
        public aaFloatingColorSwatch()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            Size = new Size(24, 24);
        }

        /// <summary>
        /// Shows the color, next to the screen point.
        /// </summary>
        public void ShowColor(Color color, Point screenLocation)
        {
            BackColor = color;
            Location = new Point(screenLocation.X + 16, screenLocation.Y + 16);
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }
    }
}
