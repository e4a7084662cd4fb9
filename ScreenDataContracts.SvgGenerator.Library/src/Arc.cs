/*
 * Draws an arc shape as an SVG path with no fill. It reuses the Path base for element lookup and
 * for building the d string, but runs that build while the first path instruction's start angle is
 * swapped for a tiny value.
 */
using System.Xml;

namespace ScreenDataContracts.SvgGenerator.Library
{
    internal class Arc : Path
    {
        #region Abstract Implement
        protected override string TemplateId => @"viewer_object_shape_Arc";
        #endregion

        #region Method Override
        protected override void HookDom(XmlElement domNode)
        {
            var components = ScreenObjectFactory.QuerySelectorAll(domNode, @"#_xComponent");
            XComponent = components[0];
        }

        protected override void BuildRenderingInitializer()
        {
            GuiHelper.SetAttribute(XComponent, @"d", SvgPath);
            GuiHelper.SetAttribute(XComponent, @"fill", @"none");
        }

        protected override void BuildRendering()
        {
            if (AttrPath.Count > 0)
            {
                // Forces a tiny non-zero start angle on the first instruction while the base
                // builds the d string, then puts the stored value back.
                var storedAngle = AttrPath[0].StartAngle;
                AttrPath[0].StartAngle = 0.00001;
                // AttrPath hands back the source object's own instruction list, so the change is
                // visible outside this class. The finally block puts the old angle back even when
                // the base build throws.
                try
                {
                    base.BuildRendering();
                }
                finally
                {
                    AttrPath[0].StartAngle = storedAngle;
                }
                return;
            }
            base.BuildRendering();
        }
        #endregion
    }
}
