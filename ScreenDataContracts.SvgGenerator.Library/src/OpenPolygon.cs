/*
 * Renders an open polygon as a Line subclass: it names "fill" as its colour property, sets
 * absolute positioning only when Position is present, and turns the inner element's fill off.
 */
using System;

namespace ScreenDataContracts.SvgGenerator.Library
{
    class OpenPolygon: Line
    {
        protected override string TemplateId { get { return "viewer_object_shape_OpenPolygon"; } }

        protected override string ColorPropertyName
        {
            get { return "fill"; }
        }

        protected override void BuildRenderingInitializer()
        {
            if (Object.Position != null)
            {
                GuiHelper.SetPosition(this.DomNode, "absolute");
            }

            GuiHelper.SetAttribute(XComponent, "fill", "none");
        }
    }
}
