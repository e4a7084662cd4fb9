using System.Windows.Forms;

using ElleLix.Visualization.GraphicEditor.UIComponents;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.TextFormatter;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// The graphic editor window: it shows the graphic being edited on its designer panel and holds
    /// what the editor's dialogs and pages share (session settings, format styles, read-only state).
    /// </summary>
    public class aaGraphicEditorForm : Form
    {
        /// <summary>
        /// True when the graphic may only be viewed.
        /// </summary>
        internal bool m_isReadOnly;

        /// <summary>
        /// The format styles of the application, offered by the text format editor.
        /// </summary>
        internal FormatStyleCollection formatStyleCollection = aaGlobalGraphicData.FormatStyleCollection;

        private aaGraphicContainer m_rootContainer;
        private aaDesignerPanel m_designerPanel;

        public aaGraphicEditorForm(aaGraphicContainer rootContainer)
        {
            m_rootContainer = rootContainer;
            m_designerPanel = new aaDesignerPanel(this);
            m_designerPanel.Dock = DockStyle.Fill;
            Controls.Add(m_designerPanel);
            m_rootContainer.Host = m_designerPanel;
        }

        /// <summary>
        /// The graphic being edited.
        /// </summary>
        internal aaGraphicContainer RootContainer
        {
            get { return m_rootContainer; }
        }

        /// <summary>
        /// The editor's settings for the session (dialog sizes and places, page layouts).
        /// </summary>
        internal aaSharedAmbientData SharedAmbientData
        {
            get { return m_rootContainer.SharedAmbientData; }
        }
    }
}
