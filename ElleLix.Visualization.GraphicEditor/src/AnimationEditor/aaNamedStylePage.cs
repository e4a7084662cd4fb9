/*
 * Provides the animation-editor page for named-style animations by telling the editor which
 * control edits each animation data type. Beyond that it only does designer setup and disposes its
 * components container.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ElleLix.Visualization.AnimationEditor
{
    public class aaNamedStylePage : aaAnimationPage
    {
        private System.ComponentModel.IContainer components;

        #region Constructing and Destructing
        public aaNamedStylePage():
            base()
        {
            InitializeComponent();
        }
        #endregion

        #region Load/Save Functionality
        /// <summary>
        /// Builds a new list on each call. Undefined maps to an informational control, Bool to a
        /// binary control and Integer to the truth-table control, and no other data type gets an
        /// entry here.
        /// </summary>
        public override aaAnimationControlList GetSupportedTabs()
        {
            aaAnimationControlList ctrlList = new aaAnimationControlList();

            ctrlList.Add(ElleLix.Visualization.GraphicLibrary.aaAnimationDataType.Undefined, new aaNamedStyleUndefinedControl());
            ctrlList.Add(ElleLix.Visualization.GraphicLibrary.aaAnimationDataType.Bool, new aaNamedStyleBinaryControl());
            ctrlList.Add(ElleLix.Visualization.GraphicLibrary.aaAnimationDataType.Integer, new aaNamedStyleTruthTableControl());
            return ctrlList;
        }
        #endregion
        #region Component Designer generated code

        /// <summary>
        /// Releases the designer components container only on explicit disposal, then lets the base
        /// page dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // aaNamedStylePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "aaNamedStylePage";
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
