/*
 * Edits a numeric value display: the inherited expression editor, plus a text format box placed in
 * the inherited bottom panel. LoadData and SaveData copy the expression and the format between the
 * controls and a value display animation. Any other kind of animation is skipped.
 */
using System.ComponentModel;

using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Value display of a number: the expression, and the element's text format the number is
    /// shown in. Saving makes the animation an analog value display.
    /// </summary>
    [ToolboxItem(false)]
    public class aaValueDisplayAnalogControl : aaLinearControl
    {
        private System.Windows.Forms.Label m_textLabel;
        private System.Windows.Forms.TextBox m_text;

        public aaValueDisplayAnalogControl()
        {
            InitializeComponent();
        }

        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            base.Initialize(animationEditor, animation);
            m_expressionEdit.Initialize(animationEditor, animation);
            // In a read-only editor the format box is disabled so its text cannot be changed from
            // here.
            if (m_animationEditor != null && m_animationEditor.IsReadOnly)
                m_text.Enabled = false;
        }

        public override void LoadData()
        {
            // An animation that is not a value display leaves the controls as they are.
            aaValueDisplayAnimation vdAnimation = m_animation as aaValueDisplayAnimation;
            if (vdAnimation == null)
                return;
            m_expressionEdit.LoadData(vdAnimation.Expression);
            m_text.Text = vdAnimation.TextFormat;
        }

        public override void SaveData()
        {
            aaValueDisplayAnimation vdAnimation = m_animation as aaValueDisplayAnimation;
            if (vdAnimation == null)
                return;
            m_expressionEdit.SaveData(vdAnimation.Expression);
            vdAnimation.TextFormat = m_text.Text;
            // The data type is set after the values are written, so saving from this tab makes the
            // animation analog whatever type it had before.
            vdAnimation.AnimationDataType = aaAnimationDataType.Analog;
        }

        public override void UpdateErrorStatus()
        {
            // Only the expression is checked for errors; the format text is saved exactly as
            // typed.
            m_expressionEdit.UpdateErrorStatus();
        }

        private void InitializeComponent()
        {
            this.m_textLabel = new System.Windows.Forms.Label();
            this.m_text = new System.Windows.Forms.TextBox();
            this.m_bottomHostPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_bottomHostPanel
            // 
            this.m_bottomHostPanel.Controls.Add(this.m_textLabel);
            this.m_bottomHostPanel.Controls.Add(this.m_text);
            // 
            // m_textLabel
            // 
            this.m_textLabel.AutoSize = true;
            this.m_textLabel.Location = new System.Drawing.Point(7, 10);
            this.m_textLabel.Name = "m_textLabel";
            this.m_textLabel.Text = aaGraphicEditorResource.GetString("AnimationEditor.TextFormat");
            // 
            // m_text
            // 
            this.m_text.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_text.Location = new System.Drawing.Point(117, 7);
            this.m_text.Name = "m_text";
            this.m_text.Size = new System.Drawing.Size(450, 20);
            this.m_text.TabIndex = 1;
            // 
            // aaValueDisplayAnalogControl
            // 
            this.Name = "aaValueDisplayAnalogControl";
            this.m_bottomHostPanel.ResumeLayout(false);
            this.m_bottomHostPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
