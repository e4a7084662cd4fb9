/*
 * Renders an open curve as a Path. The root node gets width and height attributes and an absolute
 * position, and its overflow is made visible. The inner path element receives the SvgPath data
 * with fill set to none, so the shape is drawn as an unfilled outline.
 */
using System;

namespace ScreenDataContracts.SvgGenerator.Library
{
    class OpenCurve: Path
    {
        protected override string TemplateId { get { return "viewer_object_shape_OpenCurve"; } }

        protected override void BuildRenderingInitializer()
        {
            // The size attributes are written only when both dimensions are known.
            if (AttrSizeWidth != null && AttrSizeHeight != null)
            {
                GuiHelper.SetAttribute(
                    DomNode,
                    "width",
                    ScreenObjectFactory.ToHtmlString(AttrSizeWidth.Value) + "px");
                GuiHelper.SetAttribute(
                    DomNode,
                    "height",
                    ScreenObjectFactory.ToHtmlString(AttrSizeHeight.Value) + "px");
            }

            if (Object.Position != null)
            {
                GuiHelper.SetPosition(this.DomNode, "absolute");
                GuiHelper.SetTop(
                    DomNode,
                    ScreenObjectFactory.ToHtmlString(AttrPositionTop.Value) + "px");
                GuiHelper.SetLeft(
                    DomNode,
                    ScreenObjectFactory.ToHtmlString(AttrPositionLeft.Value) + "px");
            }

            // Drawing that reaches outside the width and height box stays visible instead of being
            // clipped.
            GuiHelper.SetOverflow(DomNode, "visible");
            // The path data comes from the Path base class's SvgPath.
            GuiHelper.SetAttribute(XComponent, "d", SvgPath);
            GuiHelper.SetAttribute(XComponent, "fill", "none");
        }
    }
}
