using System;
using System.Drawing;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicEditor.UIComponents;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// The custom properties of an element (the graphic's own, or an embedded symbol's values of
    /// the properties it inherits) in the symbol properties control. They are edited on a copy;
    /// when the dialog is closed with OK the element takes a copy of the edited ones.
    /// </summary>
    public class aaCustomPropertiesDialog : Form
    {
        private readonly aaGraphicElement m_element;
        private readonly aaGraphicAttributeManager m_edited;
        private readonly aaSymbolPropertiesBaseControl m_properties;
        private readonly Button m_buttonOK;
        private readonly Button m_buttonCancel;

        public aaCustomPropertiesDialog(aaGraphicEditorForm editorForm, aaGraphicElement element)
        {
            m_element = element;
            Text = string.Format(aaGraphicEditorResource.GetString("CustomPropertiesDialog.Title"), element.Name);
            ClientSize = new Size(870, 480);
            MinimumSize = new Size(886, 519);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;

            m_properties = new aaSymbolPropertiesBaseControl();
            m_properties.Name = "m_properties";
            m_properties.Dock = DockStyle.Fill;
            m_buttonOK = new Button { Name = "m_buttonOK", Text = aaGraphicEditorResource.GetString("AnimationEditor.OK"), Size = new Size(80, 24) };
            m_buttonCancel = new Button { Name = "m_buttonCancel", Text = aaGraphicEditorResource.GetString("AnimationEditor.Cancel"), Size = new Size(80, 24), DialogResult = DialogResult.Cancel };
            m_buttonOK.Click += OnOKClick;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Name = "m_buttonPanel", Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
            buttons.Controls.Add(m_buttonCancel);
            buttons.Controls.Add(m_buttonOK);
            Controls.Add(m_properties);
            Controls.Add(buttons);
            AcceptButton = m_buttonOK;
            CancelButton = m_buttonCancel;

            m_properties.Initialize(Font, element, editorForm.ExpressionClientScriptCompiler, editorForm.GalaxyBrowserInitialization,
                editorForm.EditorSite, null, SymbolProperties.CustomProperties, aaSharedAmbientData.aaSharedDataKey.SymbolPropertiesPreferences);
            m_properties.OverrideMode = element is aaEmbeddedSymbol ? aaGraphicAttributeDialogOverrideMode.ValueOnly : aaGraphicAttributeDialogOverrideMode.None;
            m_edited = element.GraphicAttributeMgr.Clone();
            m_properties.UpdateCustomProperty(m_edited);
            m_properties.ReadOnly = editorForm.m_isReadOnly;
            m_buttonOK.Enabled = !editorForm.m_isReadOnly;
        }

        /// <summary>
        /// The control the properties are edited in.
        /// </summary>
        public aaSymbolPropertiesBaseControl PropertiesControl
        {
            get { return m_properties; }
        }

        /// <summary>
        /// The element takes the edited properties (those in error too: the validation view lists
        /// them).
        /// </summary>
        private void OnOKClick(object sender, EventArgs e)
        {
            bool canceled;
            m_properties.SaveConfiguration(out canceled);
            if (canceled)
                return;
            m_properties.SavePreferences();
            // The control disposes the properties it edited along with it: the element takes a
            // copy.
            aaGraphicAttributeManager edited = m_edited.Clone();
            m_element.GraphicAttributeMgr = edited;
            edited.Compile(null);
            aaGraphicContainer root = m_element.RootContainer;
            if (root != null)
                root.IsModified = true;
            DialogResult = DialogResult.OK;
        }
    }
}
