using System.ComponentModel;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Shown while a value display animation has no data type yet: it asks for one.
    /// </summary>
    [ToolboxItem(false)]
    public class aaValueDisplayUndefinedControl : aaUndefinedControl
    {
        public aaValueDisplayUndefinedControl()
            : base("ValueAnimationEditor.ChooseDataType")
        {
            Name = "aaValueDisplayUndefinedControl";
        }
    }
}
