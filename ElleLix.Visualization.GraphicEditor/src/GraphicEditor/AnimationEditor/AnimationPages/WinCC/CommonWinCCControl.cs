/*
 * Shared tab that edits a common-control animation's value attribute reference and its submit
 * mode, either immediate or driven by a trigger expression. Initialize binds both expression
 * editors to the animation, then LoadData and SaveData copy between the aaCommonControlAnimation
 * and the inputs. LoadData and SaveData do nothing when the animation is not of that type.
 * Validation in the value editor is relayed to hosts through ValueExpressionChanged.
 */
using System;
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.CommonControls;

namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
    public partial class CommonWinCCControl : aaAnimationControl
    {
        /// <summary>
        /// Raised with the same arguments each time the value editor raises ExpressionValidate.
        /// </summary>
        public event EventHandler ValueExpressionChanged;

        private aaCommonControlAnimation m_ccAnimation;

        public CommonWinCCControl()
        {
            InitializeComponent();
        }

        public string ValueExpression
        {
            get { return m_editExprValue.Expression; }
        }

        public string HeaderCaption
        {
            get { return m_lblHeader.Text; }
            set { m_lblHeader.Text = value; }
        }

        public string ValueCaption
        {
            get { return m_lblSelCaption.Text; }
            set { m_lblSelCaption.Text = value; }
        }

        public override void Initialize(IAnimationEditor site, aaAnimation animation)
        {
            base.Initialize(site, animation);

            // This is null for other animation types, and LoadData, SaveData and the trigger
            // handler all check for that.
            m_ccAnimation = animation as aaCommonControlAnimation;

            m_editExprValue.Initialize(m_animationEditor, m_animation);
            // Replaces the designer's All filter so that only writable attributes can be picked as
            // the value reference.
            m_editExprValue.AttributeFilterType = aaAttributeFilterType.Writable;
            m_editExprTrigger.Initialize(m_animationEditor, m_animation);
            if (m_animationEditor != null && m_animationEditor.IsReadOnly)
            {
                m_btnImmediate.Enabled = false;
                m_btnOnTrigger.Enabled = false;
            }
            
        }

        public override void LoadData()
        {
            if (m_ccAnimation == null)
                return;

            m_editExprValue.LoadData(m_ccAnimation.ValueExpression);
            m_editExprTrigger.LoadData(m_ccAnimation.TriggerExpression);
            bool onTrigger = m_ccAnimation.SubmitOnTrigger;
            m_btnImmediate.Checked = !onTrigger;
            m_btnOnTrigger.Checked = onTrigger;
            // The trigger expression is editable only in on-trigger mode; the radio handler keeps
            // this in step afterwards.
            m_editExprTrigger.Enabled = onTrigger;
        }

        public override void SaveData()
        {
            if (m_ccAnimation == null)
                return;

            m_editExprValue.SaveData(m_ccAnimation.ValueExpression);
            m_editExprTrigger.SaveData(m_ccAnimation.TriggerExpression);
            m_ccAnimation.SubmitOnTrigger = m_btnOnTrigger.Checked;
        }

        public override void UpdateErrorStatus()
        {
            m_editExprValue.UpdateErrorStatus();
            m_editExprTrigger.UpdateErrorStatus();
        }

        private void m_btnOnTrigger_CheckedChanged(object sender, EventArgs e)
        {
            // Updates the animation at once rather than waiting for SaveData, then revalidates the
            // trigger editor so its error state follows the enabled change.
            if (m_ccAnimation != null)
                m_ccAnimation.SubmitOnTrigger = m_btnOnTrigger.Checked;
            m_editExprTrigger.Enabled = m_btnOnTrigger.Checked;
            m_editExprTrigger.ValidateExpression();
        }

        private void m_editExprValue_ExpressionValidate(object sender, EventArgs e)
        {
            if (ValueExpressionChanged != null)
                ValueExpressionChanged(this, e);
        }

        /// <summary>
        /// Moves the caption up by half of the amount its bottom extends past the editor's bottom.
        /// For example, a caption bottom of 40 and an editor bottom of 30 lift it by 5, and it is
        /// moved back down one pixel if its top ends above the editor's top.
        /// </summary>
        public void AdjustPosition()
        {
            if (m_lblSelCaption.Bottom > m_editExprValue.Bottom)
            {
                m_lblSelCaption.Top -= (int)(0.5 * (m_lblSelCaption.Bottom - m_editExprValue.Bottom));

                if (m_lblSelCaption.Top < m_editExprValue.Top)
                    m_lblSelCaption.Top += 1; // At least 1 pixel higher
            }
        }
    }
}
