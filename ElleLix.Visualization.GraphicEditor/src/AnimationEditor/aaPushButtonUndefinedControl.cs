using System.ComponentModel;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Shown while a pushbutton animation has no data type yet: it asks for one.
    /// </summary>
    [ToolboxItem(false)]
    public class aaPushButtonUndefinedControl : aaUndefinedControl
    {
        public aaPushButtonUndefinedControl()
            : base("PushButtonAnimationEditor.ChooseDataType")
        {
            Name = "aaPushButtonUndefinedControl";
        }
    }
}
