using System.Windows.Forms;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Panel of an analog animation: the expression field above the splitter and the analog settings
    /// in the bottom host panel below it, laid out as the linear panel.
    /// </summary>
    public class aaAnalogControl : aaLinearControl
    {
        /// <summary>
        /// The panel's heading, under the name the analog panels' designer code gives it.
        /// </summary>
        protected Label label1
        {
            get { return m_labelMain; }
        }
    }
}
