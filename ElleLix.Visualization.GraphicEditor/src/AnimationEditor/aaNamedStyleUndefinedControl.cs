/*
 * Shows a fixed explanatory pane for named-style animations whose data type is Undefined, the type
 * aaNamedStylePage maps to it. It only lays out two labels from resources and disposes its
 * components container, and it overrides none of the load or save methods.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ElleLix.Visualization.AnimationEditor
{
    public class aaNamedStyleUndefinedControl : aaAnimationControl
    {
        private System.ComponentModel.IContainer components;

        public aaNamedStyleUndefinedControl():
            base()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaNamedStyleUndefinedControl));
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Name = "aaNamedStyleUndefinedControl";
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        #endregion
    }
}
