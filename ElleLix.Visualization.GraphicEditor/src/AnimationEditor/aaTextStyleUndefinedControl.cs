using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace ElleLix.Visualization.AnimationEditor
{
	/// <summary>
	/// a dialog user control extender for the TextStyle expression editor.
	/// This dialog is used to override an animation control.
	/// </summary>
	public class aaTextStyleUndefinedControl : aaAnimationControl
	{
        /// <summary> 
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;

        /// <summary>
        /// Constructor for the control.
        /// </summary>
		public aaTextStyleUndefinedControl()
		{
            // InitializeComponent takes both label texts and this control's own settings from the
            // resources for this type, so the labels stay blank until it has run.
            InitializeComponent();
		}

        /// <summary>
        /// Dispose method for the control.
        /// </summary>
        /// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// Managed children are released only on an explicit Dispose; on the finalizer path
			// disposing is false and only the base cleanup runs.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaTextStyleUndefinedControl));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// aaTextStyleUndefinedControl
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Name = "aaTextStyleUndefinedControl";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}
	}
}
