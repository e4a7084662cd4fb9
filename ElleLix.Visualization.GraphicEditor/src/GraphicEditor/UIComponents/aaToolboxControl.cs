using System.Windows.Forms;

using ElleLix.Visualization.Localization;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// The editor's toolbox: the browser of the namespaces graphics are kept in.
    /// </summary>
    public class aaToolboxControl : Panel
    {
        private aaNamespaceBrowser m_namespaceBrowser = new aaNamespaceBrowser();

        public aaToolboxControl()
        {
            Name = "aaToolboxControl";
            m_namespaceBrowser.Dock = DockStyle.Fill;
            Controls.Add(m_namespaceBrowser);
        }

        public aaNamespaceBrowser NamespaceBrowser
        {
            get { return m_namespaceBrowser; }
        }
    }
}
