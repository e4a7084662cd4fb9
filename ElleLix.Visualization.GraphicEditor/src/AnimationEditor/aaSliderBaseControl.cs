/*
 * Slider panel base: adds a cursor anchor choice of three radio buttons and a preview panel to the
 * location panel's bottom host panel. Initialize keeps the animation when it is a slider animation
 * and disables the buttons for a read-only editor; LoadData then checks the button matching its
 * cursor anchor.
 */
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Shared base of the slider panels: the location panel's expression, value and movement fields,
    /// the cursor anchor choice (start, center, end) and a panel below for the slider preview.
    /// Initialize keeps the animation as a slider animation; LoadData shows its cursor anchor.
    /// </summary>
    public class aaSliderBaseControl : aaLocationLinearControl
    {
        protected aaSliderAnimationBase m_SliderAnimationBase;

        protected Label m_controlLabel1;
        protected RadioButton m_radioButtonTop;
        protected RadioButton m_radioButtonMiddle;
        protected RadioButton m_radioButtonBottom;
        protected Panel HorizontalPreview_panel;
        private FlowLayoutPanel m_anchorPanel;

        public aaSliderBaseControl() : base()
        {
            InitializeComponent();
        }

        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            base.Initialize(animationEditor, animation);
            // Null when the animation is not a slider animation; LoadData then leaves the buttons
            // as they are.
            m_SliderAnimationBase = animation as aaSliderAnimationBase;

            // Without an editor the buttons stay enabled.
            bool enabled = animationEditor == null || !animationEditor.IsReadOnly;
            m_radioButtonTop.Enabled = enabled;
            m_radioButtonMiddle.Enabled = enabled;
            m_radioButtonBottom.Enabled = enabled;
        }

        public override void LoadData()
        {
            base.LoadData();

            if (m_SliderAnimationBase == null)
                return;

            // An anchor outside the three values leaves none checked.
            m_radioButtonTop.Checked = m_SliderAnimationBase.CursorAnchor == aaSliderCursorAnchorType.Start;
            m_radioButtonMiddle.Checked = m_SliderAnimationBase.CursorAnchor == aaSliderCursorAnchorType.Center;
            m_radioButtonBottom.Checked = m_SliderAnimationBase.CursorAnchor == aaSliderCursorAnchorType.End;
        }

        /// <summary>
        /// Both panels are set to child index 0 in turn, so the preview panel ends up first in the
        /// host panel's z-order.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaSliderBaseControl));
            this.m_anchorPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.m_controlLabel1 = new System.Windows.Forms.Label();
            this.m_radioButtonTop = new System.Windows.Forms.RadioButton();
            this.m_radioButtonMiddle = new System.Windows.Forms.RadioButton();
            this.m_radioButtonBottom = new System.Windows.Forms.RadioButton();
            this.HorizontalPreview_panel = new System.Windows.Forms.Panel();
            this.m_bottomHostPanel.SuspendLayout();
            this.m_anchorPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_anchorPanel
            // 
            this.m_anchorPanel.Controls.Add(this.m_controlLabel1);
            this.m_anchorPanel.Controls.Add(this.m_radioButtonTop);
            this.m_anchorPanel.Controls.Add(this.m_radioButtonMiddle);
            this.m_anchorPanel.Controls.Add(this.m_radioButtonBottom);
            resources.ApplyResources(this.m_anchorPanel, "m_anchorPanel");
            this.m_anchorPanel.Name = "m_anchorPanel";
            // 
            // m_controlLabel1
            // 
            resources.ApplyResources(this.m_controlLabel1, "m_controlLabel1");
            this.m_controlLabel1.Name = "m_controlLabel1";
            // 
            // m_radioButtonTop
            // 
            resources.ApplyResources(this.m_radioButtonTop, "m_radioButtonTop");
            this.m_radioButtonTop.Name = "m_radioButtonTop";
            // 
            // m_radioButtonMiddle
            // 
            resources.ApplyResources(this.m_radioButtonMiddle, "m_radioButtonMiddle");
            this.m_radioButtonMiddle.Name = "m_radioButtonMiddle";
            // 
            // m_radioButtonBottom
            // 
            resources.ApplyResources(this.m_radioButtonBottom, "m_radioButtonBottom");
            this.m_radioButtonBottom.Name = "m_radioButtonBottom";
            // 
            // HorizontalPreview_panel
            // 
            resources.ApplyResources(this.HorizontalPreview_panel, "HorizontalPreview_panel");
            this.HorizontalPreview_panel.Name = "HorizontalPreview_panel";
            // 
            // m_bottomHostPanel
            // 
            this.m_bottomHostPanel.Controls.Add(this.HorizontalPreview_panel);
            this.m_bottomHostPanel.Controls.Add(this.m_anchorPanel);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_anchorPanel, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.HorizontalPreview_panel, 0);
            // 
            // aaSliderBaseControl
            // 
            this.Name = "aaSliderBaseControl";
            this.m_bottomHostPanel.ResumeLayout(false);
            this.m_anchorPanel.ResumeLayout(false);
            this.m_anchorPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
