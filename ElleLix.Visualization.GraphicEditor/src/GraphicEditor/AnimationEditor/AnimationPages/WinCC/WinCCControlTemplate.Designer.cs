using System;
using System.Windows.Forms;

using ElleLix;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
    public class WinCCControlTemplate : aaAnimationControl
    {
        #region Component Designer generated code

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel m_panelTopBorder;
        private System.Windows.Forms.Panel m_panelBottomBorder;
        protected System.Windows.Forms.Panel m_panelHost;
        private CommonWinCCControl m_ControlCommon;
        protected SplitContainer m_splitContainer;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public WinCCControlTemplate()
        {
            // Required for Designer support
            InitializeComponent();
        }

        public string HeaderCaption
        {
            get
            {
                return m_ControlCommon.HeaderCaption;
            }

            set
            {
                m_ControlCommon.HeaderCaption = value;
            }
        }

        public string ValueCaption
        {
            get
            {
                return m_ControlCommon.ValueCaption;
            }

            set
            {
                m_ControlCommon.ValueCaption = value;
            }
        }

        protected string ValueExpression
        {
            get
            {
                return m_ControlCommon.ValueExpression;
            }
        }

        protected virtual void OnValueExpressionChanged()
        {
        }

        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            base.Initialize(animationEditor, animation);
            m_ControlCommon.Initialize(animationEditor, animation);
        }

        /// <summary>
        /// Load animation properties 
        /// </summary>
        public override void LoadData()
        {
            base.LoadData();

            // Load specific data
            m_ControlCommon.LoadData();
        }

        /// <summary>
        /// Save animation properties 
        /// </summary>
        public override void SaveData()
        {
            base.SaveData();

            // Save specific data
            m_ControlCommon.SaveData();
        }

        public override void UpdateErrorStatus()
        {
            base.UpdateErrorStatus();
            m_ControlCommon.UpdateErrorStatus();
        }
        /// <summary>
        /// When the ValueExpression Changed
        /// </summary>
        private void m_ControlCommon_ValueExpressionChanged(object sender, EventArgs e)
        {
            OnValueExpressionChanged();
        }

        protected void AdjustPosition()
        {
            m_ControlCommon.AdjustPosition();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generate code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WinCCControlTemplate));
            this.m_splitContainer = new SplitContainer();
            this.m_ControlCommon = new CommonWinCCControl();
            this.m_panelTopBorder = new System.Windows.Forms.Panel();
            this.m_panelHost = new System.Windows.Forms.Panel();
            this.m_panelBottomBorder = new System.Windows.Forms.Panel();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_splitContainer
            // 
            resources.ApplyResources(this.m_splitContainer, "m_splitContainer");
            this.m_splitContainer.Name = "m_splitContainer";
            // 
            // m_splitContainer.Panel1
            // 
            this.m_splitContainer.Panel1.Controls.Add(this.m_ControlCommon);
            this.m_splitContainer.Panel1.Controls.Add(this.m_panelTopBorder);
            // 
            // m_splitContainer.Panel2
            // 
            this.m_splitContainer.Panel2.Controls.Add(this.m_panelHost);
            this.m_splitContainer.Panel2.Controls.Add(this.m_panelBottomBorder);
            // 
            // m_ControlCommon
            // 
            resources.ApplyResources(this.m_ControlCommon, "m_ControlCommon");
            this.m_ControlCommon.HeaderCaption = "Give this a name";
            this.m_ControlCommon.Name = "m_ControlCommon";
            this.m_ControlCommon.ValueCaption = "Selected Value:";
            this.m_ControlCommon.ValueExpressionChanged += new System.EventHandler(this.m_ControlCommon_ValueExpressionChanged);
            // 
            // m_panelTopBorder
            // 
            this.m_panelTopBorder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.m_panelTopBorder, "m_panelTopBorder");
            this.m_panelTopBorder.Name = "m_panelTopBorder";
            // 
            // m_panelHost
            // 
            resources.ApplyResources(this.m_panelHost, "m_panelHost");
            this.m_panelHost.Name = "m_panelHost";
            // 
            // m_panelBottomBorder
            // 
            this.m_panelBottomBorder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.m_panelBottomBorder, "m_panelBottomBorder");
            this.m_panelBottomBorder.Name = "m_panelBottomBorder";
            // 
            // WinCCControlTemplate
            // 
            this.Controls.Add(this.m_splitContainer);
            resources.ApplyResources(this, "$this");
            this.Name = "WinCCControlTemplate";
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
