using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// The part of the editor window a graphic is edited in: the scroll panel around its design
    /// surface.
    /// </summary>
    public class aaDesignerParentPanel : Panel
    {
        public aaDesignerScrollPanel m_DisplayScrollControl;

        public aaDesignerParentPanel()
        {
            m_DisplayScrollControl = new aaDesignerScrollPanel();
            m_DisplayScrollControl.Dock = DockStyle.Fill;
            Controls.Add(m_DisplayScrollControl);
        }
    }
}
