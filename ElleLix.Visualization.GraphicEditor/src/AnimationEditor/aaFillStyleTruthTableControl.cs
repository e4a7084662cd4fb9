/*
 * Fill style truth table: the color change table with Fill as the style part changed, and with its
 * rows created as aaFillStyleTruthTableItem.
 */
using System.ComponentModel;

using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryPublic;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Truth table of a fill style animation: a fill per breakpoint.
    /// </summary>
    [ToolboxItem(false)]
    public class aaFillStyleTruthTableControl : aaColorChangeTruthTableControl
    {
        /// <summary>
        /// Tells the base table which style part the rows change.
        /// </summary>
        protected override aaFillStyleChangeType FillStyleChange
        {
            get { return aaFillStyleChangeType.Fill; }
        }

        /// <summary>
        /// Builds a row from an expression, operator, fill and check state.
        /// </summary>
        internal override aaFillStyleTruthTableItem CreateItem(aaExpression expression, aaBreakpointOperator op, aaFillStyle fillStyle, bool customChecked)
        {
            return new aaFillStyleTruthTableItem(expression, op, fillStyle, customChecked);
        }

        /// <summary>
        /// Builds an empty row for the given data type.
        /// </summary>
        internal override aaFillStyleTruthTableItem CreateItem(aaDataType dataType)
        {
            return new aaFillStyleTruthTableItem(dataType);
        }
    }
}
