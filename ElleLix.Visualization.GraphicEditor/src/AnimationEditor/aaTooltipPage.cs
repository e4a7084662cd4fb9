using ElleLix.Visualization.GraphicLibrary;



namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Animation Editor page for the tooltip animation, offering one tab for the tooltip text or
    /// expression.
    /// </summary>
    public class aaTooltipPage : aaAnimationPage
    {
        #region Constructors
        /// <summary>
        /// Constructor for the tooltip page
        /// </summary>
        public aaTooltipPage()
            : base()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This function returns list of animation configuration controls
        /// contiaining a text box as indicated by it's parameter type
        /// </summary>
        public override aaAnimationControlList GetSupportedTabs()
        {
            aaAnimationControlList animationControlList = new aaAnimationControlList();
            // Keyed by the ToolTip data type rather than String, which the show symbol page uses.
            animationControlList.Add(aaAnimationDataType.ToolTip, new aaTooltipStringControl());
            return animationControlList;
        }

        #endregion
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit dispose; a call from the finalizer
            // must not touch other managed objects.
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
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
