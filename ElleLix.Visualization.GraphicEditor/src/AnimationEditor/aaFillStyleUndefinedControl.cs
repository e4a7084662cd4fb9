using System.ComponentModel;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Shown while a fill style animation has no data type yet: it asks for Boolean or truth table.
    /// </summary>
    [ToolboxItem(false)]
    public class aaFillStyleUndefinedControl : aaUndefinedControl
    {
        public aaFillStyleUndefinedControl()
            : base("StyleAnimationEditor.ChooseDataType")
        {
            Name = "aaFillStyleUndefinedControl";
        }
    }
}
