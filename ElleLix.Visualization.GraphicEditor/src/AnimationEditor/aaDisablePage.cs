using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// This class implements a page for editing disable animations
    /// </summary>
    public class aaDisablePage : aaAnimationPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Default constructor
        /// </summary>
        public aaDisablePage()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Returns an aaAnimationControlList that contains all of the
        /// animation controls that this page is meant to support.
        /// </summary>
        /// <returns></returns>
        public override aaAnimationControlList GetSupportedTabs()
        {

            // A new list and a new control are built on every call, so each caller gets its own
            // instance to initialise and dispose.
            aaAnimationControlList animationControlList = new aaAnimationControlList();

            // Disable is edited only for binary data, keyed by that type.
            animationControlList.Add(aaAnimationDataType.Discrete, new aaDisableBinaryControl());
            return animationControlList;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. The page's own controls are left to
            // the base class.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaDisablePage));
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "aaDisablePage";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
