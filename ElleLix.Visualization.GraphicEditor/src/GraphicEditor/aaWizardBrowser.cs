using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary.SymbolWizard;
using ElleLix.Visualization.WizardOptionsEditor;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// The options page of the symbol wizard view: the tree of the wizard options of the graphic
    /// being edited.
    /// </summary>
    public class aaWizardBrowser : UserControl
    {
        private WizardOptionTreeControl m_optionTree = new WizardOptionTreeControl();
        private aaGraphicEditorForm m_graphicEditorForm;

        public aaWizardBrowser()
        {
            m_optionTree.Name = "m_optionTree";
            m_optionTree.Dock = DockStyle.Fill;
            Controls.Add(m_optionTree);
            DataContext = new OptionsContext(m_optionTree);
        }

        /// <summary>
        /// What the options are edited through: the option tree.
        /// </summary>
        public OptionsContext DataContext { get; private set; }

        public void SetGraphicEditorForm(aaGraphicEditorForm graphicEditorForm)
        {
            m_graphicEditorForm = graphicEditorForm;
        }

        /// <summary>
        /// Shows the wizard options of the graphic being edited.
        /// </summary>
        public void SwitchToOptionsView()
        {
            aaWizardManager manager = m_graphicEditorForm != null ? m_graphicEditorForm.RootContainer.GraphicWizardManager : null;
            if (manager != null)
                m_optionTree.LoadWizardOptions(manager.WizardOptionsList, manager.WizardExpressionList);
        }

        public void UpdateThemeColors()
        {
            BackColor = ThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.ControlBackColor);
        }

        /// <summary>
        /// The option tree in the theme's colors.
        /// </summary>
        public class OptionsContext
        {
            private WizardOptionTreeControl m_optionTree;

            internal OptionsContext(WizardOptionTreeControl optionTree)
            {
                m_optionTree = optionTree;
            }

            public void UpdateThemeColors()
            {
                m_optionTree.TreeViewBrowser.BackColor = ThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.FormBoxFill);
            }
        }
    }
}
