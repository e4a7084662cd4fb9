/*
 * A fixed, read-only notice panel for the animation editor. InitializeComponent builds two labels,
 * one drawn in red, and a single-border top panel, and takes their text, size and position from
 * the class's resources with automatic scaling turned off.
 */
using System.Windows.Forms;

using ElleLix.Visualization.GraphicEditor;

namespace ElleLix.Visualization.AnimationEditor
{
    public class aaInfoControl : aaAnimationControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        private Panel m_topBorderPanel;
        public aaInfoControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Returns null because none of the three child controls takes input.
        /// </summary>
        public override Control DefaultControl
        {
            get
            {
                return null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElleLix.Visualization.AnimationEditor.aaInfoControl));
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_topBorderPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            //
            // label5
            //
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.Red;
            this.label5.Name = "label5";
            //
            // label2
            //
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            //
            // m_topBorderPanel
            //
            resources.ApplyResources(this.m_topBorderPanel, "m_topBorderPanel");
            this.m_topBorderPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_topBorderPanel.Name = "m_topBorderPanel";
            //
            // aaInfoControl
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.m_topBorderPanel);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Name = "aaInfoControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
