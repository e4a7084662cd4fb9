using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor
{
    public class aaLayersOptionsView : System.Windows.Forms.UserControl
    {
        private aaGraphicEditorForm m_Parent;
        private ElleLix.Visualization.GraphicLibrary.aaGraphicContainer m_RootContainer;
        private bool m_readOnly = false;
        private SelectionService m_selectionService;

        public aaLayersOptionsView()
        {
            InitializeComponent();
        }

        #region Public Properties

        public ElleLix.Visualization.GraphicLibrary.aaGraphicContainer RootContainer
        {
            get
            {
                return m_RootContainer;
            }
            set
            {
                m_RootContainer = value;
                m_WizardLayerBrowser.RootContainer = m_RootContainer;
            }
        }

        public ElleLix.Visualization.GraphicLibrary.SymbolWizard.aaWizardManager WizardManager
        {
            get
            {
                return m_RootContainer != null ? RootContainer.GraphicWizardManager : null;
            }
        }

        public aaWizardBrowser WizardBrowser
        {
            get
            {
                return m_WizardBrowser;
            }
        }

        public aaWizardLayerBrowser WizardLayerBrowser
        {
            get
            {
                return m_WizardLayerBrowser;
            }

            set
            {
                m_WizardLayerBrowser = value;
            }
        }


        public Boolean ReadOnly
        {
            get
            {
                return m_readOnly;
            }
            set
            {
                if (value != m_readOnly)
                {
                    m_readOnly = value;
                    m_WizardLayerBrowser.ReadOnly = value;
                }
            }
        }

        private void OnTabControlSelectionChanged(Object sender, EventArgs eventArgs)
        {

            if (m_tabControl.SelectedTab == m_wizardLayersTabPage)
            {
                m_WizardLayerBrowser.SwitchToLayerView();
            }
            else if (m_tabControl.SelectedTab == m_wizardOptionsTabPage)
            {
                m_WizardBrowser.SwitchToOptionsView();
            }
        }
        #endregion

        public void UpdateThemeColors()
        {
            m_WizardLayerBrowser.UpdateThemeColors();
            m_WizardBrowser.UpdateThemeColors();

            // Update colors of the wizard options editor
            m_WizardBrowser.DataContext.UpdateThemeColors();
        }

        public void InitializeSymbolWizardView()
        {
            m_WizardLayerBrowser.InitializeLayerView();
        }

        public void RefreshSelectedElements(ICollection graphicElements)
        {
            m_WizardLayerBrowser.RefreshSelectedElements(graphicElements);
        }

        public void InvalidateLayers()
        {
            m_WizardLayerBrowser.InvalidateLayers();
        }

        public void SetSelectionService(SelectionService selectionService)
        {
            m_selectionService = selectionService;
            if (m_WizardLayerBrowser != null)
            {
                m_WizardLayerBrowser.SetSelectionService(m_selectionService);
            }
        }

        public void SetGraphicEditorForm( aaGraphicEditorForm graphicEditorForm)
        {
            m_Parent = graphicEditorForm;
            m_WizardLayerBrowser.GraphicEditorForm = m_Parent;
            m_WizardBrowser.SetGraphicEditorForm(m_Parent);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.m_tabControl = new System.Windows.Forms.TabControl();
            this.m_wizardOptionsTabPage = new System.Windows.Forms.TabPage();
            this.m_wizardLayersTabPage = new System.Windows.Forms.TabPage();
            this.m_WizardBrowser = new aaWizardBrowser();
            this.m_WizardLayerBrowser = new ElleLix.Visualization.GraphicEditor.aaWizardLayerBrowser();
            this.m_tabControl.SuspendLayout();
            this.m_wizardOptionsTabPage.SuspendLayout();
            this.SuspendLayout();

            // 
            // tabControl
            // 
            this.m_tabControl.Controls.Add(this.m_wizardOptionsTabPage);
            this.m_tabControl.Controls.Add(this.m_wizardLayersTabPage);
            this.m_tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tabControl.Location = new System.Drawing.Point(0, 0);
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedIndex = 0;
            this.m_tabControl.Size = new System.Drawing.Size(200, 228);
            this.m_tabControl.TabIndex = 0;
            this.m_tabControl.SelectedIndexChanged += new EventHandler(OnTabControlSelectionChanged);
            this.m_tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            // 
            // m_wizardOptionsTabPage
            // 
            this.m_wizardOptionsTabPage.Controls.Add(this.m_WizardBrowser);
            this.m_wizardOptionsTabPage.Location = new System.Drawing.Point(4, 22);
            this.m_wizardOptionsTabPage.Name = "m_wizardOptionsTabPage";
            this.m_wizardOptionsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.m_wizardOptionsTabPage.Size = new System.Drawing.Size(192, 202);
            this.m_wizardOptionsTabPage.TabIndex = 0;
            this.m_wizardOptionsTabPage.Text = aaGraphicEditorResource.GetString("SymbolWizard.Options");
            this.m_wizardOptionsTabPage.UseVisualStyleBackColor = true;
            // 
            // m_wizardLayersTabPage
            // 
            this.m_wizardLayersTabPage.Controls.Add(this.m_WizardLayerBrowser);
            this.m_wizardLayersTabPage.Location = new System.Drawing.Point(4, 22);
            this.m_wizardLayersTabPage.Name = "m_wizardLayersTabPage";
            this.m_wizardLayersTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.m_wizardLayersTabPage.Size = new System.Drawing.Size(192, 202);
            this.m_wizardLayersTabPage.TabIndex = 1;
            this.m_wizardLayersTabPage.Text = aaGraphicEditorResource.GetString("SymbolWizard.Layers");
            this.m_wizardLayersTabPage.UseVisualStyleBackColor = true;
            // 
            // texturePanel
            // 
            this.m_WizardBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_WizardBrowser.Location = new System.Drawing.Point(3, 3);
            this.m_WizardBrowser.Name = "texturePanel1";
            this.m_WizardBrowser.Size = new System.Drawing.Size(186, 196);
            this.m_WizardBrowser.TabIndex = 0;
            // 
            // layersPanel
            // 
            this.m_WizardLayerBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_WizardLayerBrowser.Location = new System.Drawing.Point(3, 3);
            this.m_WizardLayerBrowser.Name = aaGraphicEditorResource.GetString("SymbolWizard.TexturePanel");
            this.m_WizardLayerBrowser.Size = new System.Drawing.Size(186, 196);
            this.m_WizardLayerBrowser.TabIndex = 1;
            // 
            // aaLayersOptionsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tabControl);
            this.Name = "aaLayersOptionsView";
            this.Size = new System.Drawing.Size(200, 228);
            this.m_tabControl.ResumeLayout(false);
            this.m_wizardOptionsTabPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl m_tabControl;
        private System.Windows.Forms.TabPage m_wizardOptionsTabPage;
        private System.Windows.Forms.TabPage m_wizardLayersTabPage;
        private aaWizardLayerBrowser m_WizardLayerBrowser;
        private aaWizardBrowser m_WizardBrowser;
    }
}
