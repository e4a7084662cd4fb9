/*
 * Animation page that owns a component container, created in InitializeComponent and released on
 * disposal before the base page cleans up.
 */
namespace ElleLix.Visualization.AnimationEditor
{
    using ElleLix.Visualization.GraphicEditor;
    using System.Windows.Forms;

    public class aaSizePage : aaAnimationPage
    {
        private System.ComponentModel.IContainer components;

        public aaSizePage()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Only a managed Dispose call releases the container; finalizer calls skip it.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
