/*
 * Edits a boolean value display: the inherited expression, plus two expression editors in the
 * inherited bottom panel for the messages shown when it is true and when it is false. Initialize,
 * LoadData, SaveData and UpdateErrorStatus each go over all three editors in the same order. Load
 * and save touch only a value display animation.
 */
using System.ComponentModel;

using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Value display of a boolean: the expression, and the messages shown for true and false.
    /// Saving makes the animation a discrete value display.
    /// </summary>
    [ToolboxItem(false)]
    public class aaValueDisplayDiscreteControl : aaBinaryControl
    {
        private System.Windows.Forms.Label m_trueMessageLabel;
        private System.Windows.Forms.Label m_falseMessageLabel;
        private aaExpressionEdit m_trueMessageExpressionEdit;
        private aaExpressionEdit m_falseMessageExpressionEdit;

        public aaValueDisplayDiscreteControl()
        {
            InitializeComponent();
        }

        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            base.Initialize(animationEditor, animation);
            // All three editors get the same editor and animation, so each of them can resolve its
            // expression against the same element.
            m_expressionEdit.Initialize(animationEditor, animation);
            m_trueMessageExpressionEdit.Initialize(animationEditor, animation);
            m_falseMessageExpressionEdit.Initialize(animationEditor, animation);
        }

        public override void LoadData()
        {
            // Any animation that is not a value display leaves all three editors unchanged.
            aaValueDisplayAnimation vdAnimation = m_animation as aaValueDisplayAnimation;
            if (vdAnimation == null)
                return;
            m_expressionEdit.LoadData(vdAnimation.Expression);
            m_trueMessageExpressionEdit.LoadData(vdAnimation.TrueMessage);
            m_falseMessageExpressionEdit.LoadData(vdAnimation.FalseMessage);
        }

        public override void SaveData()
        {
            aaValueDisplayAnimation vdAnimation = m_animation as aaValueDisplayAnimation;
            if (vdAnimation == null)
                return;
            m_expressionEdit.SaveData(vdAnimation.Expression);
            m_trueMessageExpressionEdit.SaveData(vdAnimation.TrueMessage);
            m_falseMessageExpressionEdit.SaveData(vdAnimation.FalseMessage);
            // Discrete is set only after the three expressions are saved, so the type stored
            // matches this tab's layout.
            vdAnimation.AnimationDataType = aaAnimationDataType.Discrete;
        }

        public override void UpdateErrorStatus()
        {
            // Each editor refreshes its own error state, and none of these calls stops the others.
            m_expressionEdit.UpdateErrorStatus();
            m_trueMessageExpressionEdit.UpdateErrorStatus();
            m_falseMessageExpressionEdit.UpdateErrorStatus();
        }

        private void InitializeComponent()
        {
            this.m_trueMessageLabel = new System.Windows.Forms.Label();
            this.m_falseMessageLabel = new System.Windows.Forms.Label();
            this.m_trueMessageExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.m_falseMessageExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.m_bottomHostPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_bottomHostPanel
            // 
            this.m_bottomHostPanel.Controls.Add(this.m_trueMessageLabel);
            this.m_bottomHostPanel.Controls.Add(this.m_trueMessageExpressionEdit);
            this.m_bottomHostPanel.Controls.Add(this.m_falseMessageLabel);
            this.m_bottomHostPanel.Controls.Add(this.m_falseMessageExpressionEdit);
            // 
            // m_trueMessageLabel
            // 
            this.m_trueMessageLabel.AutoSize = true;
            this.m_trueMessageLabel.Location = new System.Drawing.Point(7, 10);
            this.m_trueMessageLabel.Name = "m_trueMessageLabel";
            this.m_trueMessageLabel.Text = aaGraphicEditorResource.GetString("ValueAnimationEditor.TrueMessage");
            // 
            // m_trueMessageExpressionEdit
            // 
            this.m_trueMessageExpressionEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_trueMessageExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_trueMessageExpressionEdit.Location = new System.Drawing.Point(117, 7);
            this.m_trueMessageExpressionEdit.Name = "m_trueMessageExpressionEdit";
            this.m_trueMessageExpressionEdit.Size = new System.Drawing.Size(450, 24);
            this.m_trueMessageExpressionEdit.TabIndex = 1;
            // 
            // m_falseMessageLabel
            // 
            this.m_falseMessageLabel.AutoSize = true;
            this.m_falseMessageLabel.Location = new System.Drawing.Point(7, 40);
            this.m_falseMessageLabel.Name = "m_falseMessageLabel";
            this.m_falseMessageLabel.Text = aaGraphicEditorResource.GetString("ValueAnimationEditor.FalseMessage");
            // 
            // m_falseMessageExpressionEdit
            // 
            this.m_falseMessageExpressionEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_falseMessageExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_falseMessageExpressionEdit.Location = new System.Drawing.Point(117, 37);
            this.m_falseMessageExpressionEdit.Name = "m_falseMessageExpressionEdit";
            this.m_falseMessageExpressionEdit.Size = new System.Drawing.Size(450, 24);
            this.m_falseMessageExpressionEdit.TabIndex = 2;
            // 
            // aaValueDisplayDiscreteControl
            // 
            this.Name = "aaValueDisplayDiscreteControl";
            this.m_bottomHostPanel.ResumeLayout(false);
            this.m_bottomHostPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
