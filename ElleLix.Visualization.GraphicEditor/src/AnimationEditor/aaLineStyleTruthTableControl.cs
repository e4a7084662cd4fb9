using System.ComponentModel;

using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryPublic;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Truth table of a line style animation: a line color per breakpoint (the line pattern and
    /// weight stay the element's, as the animation's breakpoints hold colors only).
    /// </summary>
    [ToolboxItem(false)]
    public class aaLineStyleTruthTableControl : aaColorChangeTruthTableControl
    {
        protected override aaFillStyleChangeType FillStyleChange
        {
            get { return aaFillStyleChangeType.Line; }
        }

        internal override aaFillStyleTruthTableItem CreateItem(aaExpression expression, aaBreakpointOperator op, aaFillStyle fillStyle, bool customChecked)
        {
            return new aaLineStyleTruthTableItem(expression, op, fillStyle, customChecked, aaLinePattern.Solid, false, 1, false);
        }

        internal override aaFillStyleTruthTableItem CreateItem(aaDataType dataType)
        {
            return new aaLineStyleTruthTableItem(dataType);
        }
    }
}
