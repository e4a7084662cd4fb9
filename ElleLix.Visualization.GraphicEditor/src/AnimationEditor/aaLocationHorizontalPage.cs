/*
 * Defines the horizontal location animation page. Its only tab is a horizontal linear location
 * control registered under the aaLocationHorizontalLinear data type, and its layout code only
 * applies resources and the page name.
 */
using System.ComponentModel;

namespace ElleLix.Visualization.AnimationEditor
{
    public class aaLocationHorizontalPage : aaAnimationPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public aaLocationHorizontalPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds a new list and a new control on each call, so every caller gets its own control
        /// instance rather than a shared one.
        /// </summary>
        public override aaAnimationControlList GetSupportedTabs()
        {
            aaAnimationControlList newList = new aaAnimationControlList();

            //Linear XY control
            newList.Add(ElleLix.Visualization.GraphicLibrary.aaAnimationDataType.aaLocationHorizontalLinear,
                        new aaLocationHorizontalLinearControl());

            return newList;
        }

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaLocationHorizontalPage));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.Name = "aaLocationHorizontalPage";
            this.ResumeLayout(false);
        }
    }
}
