using System.Drawing;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicEditor.CommonControls;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// The animation list's add button: the add-animation menu drops down from it, in the list's
    /// back color.
    /// </summary>
    public class aaAnimationListDropDownButton : ToolStripButton, IDropDownButton
    {
        public aaAnimationListDropDownButton(string text, Image image)
            : base(text, image)
        {
            DisplayStyle = ToolStripItemDisplayStyle.Image;
        }

        /// <summary>
        /// The back color of the menu dropped down.
        /// </summary>
        public Color ListBackColor { get; set; } = SystemColors.Window;

        public Rectangle ScreenBounds
        {
            get { return Owner == null ? Bounds : Owner.RectangleToScreen(Bounds); }
        }

        /// <summary>
        /// The button shows pressed while its menu is down.
        /// </summary>
        public bool DroppedDown
        {
            get { return Checked; }
            set { Checked = value; }
        }
    }
}
