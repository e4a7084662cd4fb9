/*
 * Draws a closed shape by reusing Line's point and inflate handling, but paints the Background
 * colour into the "fill" property instead of the stroke.
 */
using System;
using ElleLix.ViewEngine;

namespace ScreenDataContracts.SvgGenerator.Library
{
    /// <summary>
    /// ClosedPolygon
    /// </summary>
    internal class ClosedPolygon : Line
    {
        protected override string TemplateId => "viewer_object_shape_ClosedPolygon";
        protected override string ColorPropertyName => "fill";

        protected override void Startup()
        {
            base.Startup();

            SetColor(Object.Background);
        }
    }
}
