using System.ComponentModel;
using ElleLix.Visualization.AnimationEditor;

namespace ElleLix.Visualization.CommonControls
{
    /// <summary>
    /// The static text button of a generic expression field (outside an animation page): it
    /// switches the field between text taken as it stands and an expression.
    /// </summary>
    [ToolboxItem(false)]
    public class aaGenericStaticTextButton : aaStaticTextButton
    {
    }
}
