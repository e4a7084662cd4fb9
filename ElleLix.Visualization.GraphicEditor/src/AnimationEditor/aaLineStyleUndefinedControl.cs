using System.ComponentModel;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Shown while a line style animation has no data type yet: it asks for Boolean or truth table.
    /// </summary>
    [ToolboxItem(false)]
    public class aaLineStyleUndefinedControl : aaUndefinedControl
    {
        public aaLineStyleUndefinedControl()
            : base("StyleAnimationEditor.ChooseDataType")
        {
            Name = "aaLineStyleUndefinedControl";
        }
    }
}
