using System.Drawing;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicEditor;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// An item of the add-animation menu: a flat button with its animation's name; Selected marks
    /// an animation the element has already.
    /// </summary>
    public class aaAddAnimationMenuItem : aaFlatButton
    {
        public aaAddAnimationMenuItem()
        {
            TextAlign = ContentAlignment.MiddleLeft;
        }
    }
}
