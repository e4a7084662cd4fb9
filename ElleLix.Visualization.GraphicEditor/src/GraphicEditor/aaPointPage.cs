using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// PointPage
    /// </summary>
    public class aaPointPage : aaAnimationPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="aaPointPage"/> class.
        /// </summary>
        public aaPointPage()
        {
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets the supported tabs.
        /// </summary>
        /// <returns>list of user controls for animation editor</returns>
        public override aaAnimationControlList GetSupportedTabs()
        {
            // This page has a single tab, keyed by AnimationPointType. Each call creates a new
            // aaPointAnimationControl, which the caller then owns.
            aaAnimationControlList controls = new aaAnimationControlList();
            controls.Add(aaAnimationDataType.AnimationPointType, new aaPointAnimationControl());
            return controls;
        }

        /// <summary>
        /// Cleanup - destroy objects.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
