/*
 * Edits a string value display with the inherited expression editor alone, without a format box,
 * message editors or read-only handling of its own. Load and save pass the animation's expression
 * to that editor and skip any animation that is not a value display.
 */
using System.ComponentModel;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Value display of a string: the expression alone. Saving makes the animation a string value
    /// display.
    /// </summary>
    [ToolboxItem(false)]
    public class aaValueDisplayStringControl : aaLinearControl
    {
        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            base.Initialize(animationEditor, animation);
            m_expressionEdit.Initialize(animationEditor, animation);
        }

        public override void LoadData()
        {
            aaValueDisplayAnimation vdAnimation = m_animation as aaValueDisplayAnimation;
            if (vdAnimation == null)
                return;
            m_expressionEdit.LoadData(vdAnimation.Expression);
        }

        public override void SaveData()
        {
            aaValueDisplayAnimation vdAnimation = m_animation as aaValueDisplayAnimation;
            if (vdAnimation == null)
                return;
            m_expressionEdit.SaveData(vdAnimation.Expression);
            // The data type String is stamped after the expression is saved, so this tab's choice
            // becomes the stored kind.
            vdAnimation.AnimationDataType = aaAnimationDataType.String;
        }

        public override void UpdateErrorStatus()
        {
            // The single expression editor is the only source of error state.
            m_expressionEdit.UpdateErrorStatus();
        }
    }
}
