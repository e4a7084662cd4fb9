/*
 * Draws a closed curve as an SVG path. Its initializer sets only the d attribute and, for
 * ClosedCurveType objects, the fill rule, skipping the base's size and position.
 */
namespace ScreenDataContracts.SvgGenerator.Library
{
    internal class ClosedCurve : Path
    {
        #region Abstract Implement
        protected override string TemplateId => @"viewer_object_shape_ClosedCurve";
        #endregion

        #region Method Override

        protected override void BuildRenderingInitializer()
        {
            GuiHelper.SetAttribute(XComponent, @"d", SvgPath);
            if (Object is ClosedCurveType objectType)
            {
                GuiHelper.SetAttribute(XComponent, @"fill-rule", objectType.FillRule.ToString());
            }
        }
        #endregion
    }
}
