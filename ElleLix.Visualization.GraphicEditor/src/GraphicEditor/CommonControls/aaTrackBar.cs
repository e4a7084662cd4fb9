using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor.CommonControls
{
    /// <summary>
    /// The editor's slider.
    /// </summary>
    public class aaTrackBar : TrackBar
    {
    }
}
