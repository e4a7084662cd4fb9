using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;


namespace ElleLix.Visualization.AnimationEditor {
	/// <summary>
	/// This class  provides the property page UI for defining slider animation
	/// </summary>
	/// <remarks>
	/// This page can be used within an animation editor framework class that
	/// allows multiple property pages. 
	/// </remarks>
	
	public class aaSliderVerticalPage : aaAnimationPage 
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
		/// <summary>
		/// Constructor.
		/// </summary>
		/// 
		public aaSliderVerticalPage() 
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
		}

			
        /// <summary>
        /// Builds a new list and a new vertical slider editor on every call; the page offers only
        /// the VerticalSlider tab.
        /// </summary>
        public override aaAnimationControlList GetSupportedTabs()
        {
            aaAnimationControlList returnValue = new aaAnimationControlList();

            // Registered under VerticalSlider so that the editor is matched to vertical slider
            // animations only.
            returnValue.Add(aaAnimationDataType.VerticalSlider, new aaVerticalSliderControl());

            return returnValue;
        }
        #region Windows Forms Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // aaSliderVerticalPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "aaSliderVerticalPage";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
