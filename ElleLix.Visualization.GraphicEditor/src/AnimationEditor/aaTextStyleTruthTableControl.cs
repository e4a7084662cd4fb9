using System.ComponentModel;

using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryPublic;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Truth table of a text style animation: a text color per breakpoint (the font stays the
    /// element's, as the animation's breakpoints hold colors only).
    /// </summary>
    [ToolboxItem(false)]
    public class aaTextStyleTruthTableControl : aaColorChangeTruthTableControl
    {
        protected override aaFillStyleChangeType FillStyleChange
        {
            get { return aaFillStyleChangeType.Text; }
        }

        internal override aaFillStyleTruthTableItem CreateItem(aaExpression expression, aaBreakpointOperator op, aaFillStyle fillStyle, bool customChecked)
        {
            return new aaTextStyleTruthTableItem(expression, op, fillStyle, customChecked, null, false);
        }

        internal override aaFillStyleTruthTableItem CreateItem(aaDataType dataType)
        {
            return new aaTextStyleTruthTableItem(dataType);
        }
    }
}
