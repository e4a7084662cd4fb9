/*
 * Defines an animation editor page that offers only a trend pen control for Analog data, and owns
 * a component container created in the constructor and released on disposal.
 */
using ElleLix.Visualization.GraphicLibrary;
using System.ComponentModel;

namespace ElleLix.Visualization.AnimationEditor
{
    public class aaTrendPenPage : aaAnimationPage
    {
        public aaTrendPenPage()
        {
            InitializeComponent();
        }

        public override aaAnimationControlList GetSupportedTabs()
        {
            // Each call builds a new list and control, so callers never share instances.
            aaAnimationControlList supportedTabs = new aaAnimationControlList();

            supportedTabs.Add(aaAnimationDataType.Analog, new aaTrendPenControl());

            return supportedTabs;
        }

        protected override void Dispose(bool disposing)
        {
            // Only a managed dispose releases the container.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        private IContainer components;
    }
}
