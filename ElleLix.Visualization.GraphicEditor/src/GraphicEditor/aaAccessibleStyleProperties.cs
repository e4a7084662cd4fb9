using System.Drawing;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// What the style dialog does when the editor launches it in silent mode (driven by an
    /// accessibility or test client): the fill type and gradient shape to pick, unless the
    /// defaults are kept, the solid color, and whether it ends with OK or Cancel.
    /// </summary>
    public class aaAccessibleStyleProperties
    {
        internal bool m_fillTypeUseDefault = true;
        internal bool m_gradientTypeUseDefault = true;
        private aaFillType m_fillType;
        private aaGradientType m_gradientType;

        public aaFillType FillType
        {
            get { return m_fillType; }
            set { m_fillType = value; m_fillTypeUseDefault = false; }
        }

        public aaGradientType GradientType
        {
            get { return m_gradientType; }
            set { m_gradientType = value; m_gradientTypeUseDefault = false; }
        }

        public Color RGBColor { get; set; }

        public DialogResult Result { get; set; } = DialogResult.OK;
    }
}
