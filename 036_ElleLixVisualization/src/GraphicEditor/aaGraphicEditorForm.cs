using System.ComponentModel.Design;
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
        private aaColorSettings m_colorSettings = new aaColorSettings();
        private EditorServiceProvider m_serviceProvider = new EditorServiceProvider();
        private SelectionService m_selectionService = new SelectionService();
        private ComponentChangeService m_changeService = new ComponentChangeService();

        public aaGraphicEditorForm(aaGraphicContainer rootContainer)
        {
            m_serviceProvider.AddService(typeof(ISelectionService), m_selectionService);
            m_serviceProvider.AddService(typeof(IComponentChangeService), m_changeService);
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

        /// <summary>
        /// The editor's services: the selection and the component change service.
        /// </summary>
        public EditorServiceProvider ServiceProvider
        {
            get { return m_serviceProvider; }
        }

        /// <summary>
        /// The elements selected on the design surface.
        /// </summary>
        internal SelectionService SelectionService
        {
            get { return m_selectionService; }
        }

        /// <summary>
        /// The custom colors the color dialog keeps for the session.
        /// </summary>
        internal aaColorSettings ColorSettings
        {
            get { return m_colorSettings; }
        }

        /// <summary>
        /// The fill style dialog open on this editor, or null.
        /// </summary>
        internal ColorPicker.aaFillStyleSelectionDialog StyleSelectionDialog { get; set; }

        /// <summary>
        /// True when the style dialog is to run without being shown, as AccessibleStyleProperties
        /// say (a client that drives the editor through its accessibility interface).
        /// </summary>
        internal bool LaunchStyleDialogSilentMode { get; set; }

        internal aaAccessibleStyleProperties AccessibleStyleProperties { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_colorSettings.Dispose();
            base.Dispose(disposing);
        }
    }
}
