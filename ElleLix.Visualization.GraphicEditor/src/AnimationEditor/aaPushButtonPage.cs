namespace ElleLix.Visualization.AnimationEditor
{
    using System;
    using System.Windows.Forms;
    using GraphicLibrary;
    using System.ComponentModel;

    /// <summary>
    /// Push-button animation page. It supplies one editor control per animation data type.
    /// </summary>
    public class aaPushButtonPage : aaAnimationPage
    {
        private System.ComponentModel.IContainer components;

        #region dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaPushButtonPage));
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "aaPushButtonPage";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Constructor 
        /// </summary>
        public aaPushButtonPage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets a list of supported animation controls
        /// </summary>
        public override aaAnimationControlList GetSupportedTabs()
        {
            aaAnimationControlList supportedTabs = new aaAnimationControlList();

            supportedTabs.Add(aaAnimationDataType.Undefined, new aaPushButtonUndefinedControl());
            supportedTabs.Add(aaAnimationDataType.Binary, new aaPushButtonBinaryControl());
            supportedTabs.Add(aaAnimationDataType.Analog, new aaPushButtonAnalogControl());
            supportedTabs.Add(aaAnimationDataType.String, new aaPushButtonStringControl());
            return supportedTabs;
        }
    }
}
