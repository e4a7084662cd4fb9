/*
 * Declares the delegate for compiling an expression for a hosting element; it returns a bool and
 * reports errors through an out string.
 */
using ElleLix.Visualization.GraphicScriptTypes;

namespace ElleLix.Visualization.GraphicLibrary
{
    internal delegate bool CompileExpressionHandler(aaExpression sender, aaExpressionClientScriptCompiler compiler, aaGraphicElement hostingElement, bool ignoreConstants, out string errors);
}
