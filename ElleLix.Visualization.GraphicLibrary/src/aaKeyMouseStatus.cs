namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Windows.Forms;

    /// <summary>
    /// The mouse button and key held down in a graphic window, so that the release goes to the
    /// element that got the press.
    /// </summary>
    public class aaKeyMouseStatus
    {
        public MouseButtons PressedButtons { get; set; }

        public Keys PressedKey { get; set; }

        public aaGraphicElement PressedElement { get; set; }

        /// <summary>
        /// Forgets the held button and key, e.g. when a dialog took over the release.
        /// </summary>
        public void ClearStatus()
        {
            PressedButtons = MouseButtons.None;
            PressedKey = Keys.None;
            PressedElement = null;
        }
    }
}
