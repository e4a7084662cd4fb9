/*
 * Draws a chord as an SVG path whose fill color is placed around the chord's center. Before the
 * base path build, GetCenterPoint finds the first arc instruction and stores its center as
 * percentages of the object's width and height. The SetColor override passes those percentages,
 * together with the size, to SvgHelper.GetColorString. The initializer sets width and height as
 * attributes of the outer node rather than as styles.
 */
using System;

namespace ScreenDataContracts.SvgGenerator.Library
{
    internal class Chord : Path
    {
        #region Abstract Implement
        protected override string TemplateId => @"viewer_object_shape_Chord";
        /// <summary>
        /// Percentages of the object's bounding width and height; they stay at 0 unless
        /// GetCenterPoint computes them.
        /// </summary>
        private double CenterRelativeX { get; set; }
        private double CenterRelativeY { get; set; }
        #endregion

        #region Method Override
        protected override void BuildRenderingInitializer()
        {
            if (AttrSizeWidth != null && AttrSizeHeight != null)
            {
                GuiHelper.SetAttribute(DomNode, @"width", $"{ScreenObjectFactory.ToHtmlString(AttrSizeWidth.Value)}px");
                GuiHelper.SetAttribute(DomNode, @"height", $"{ScreenObjectFactory.ToHtmlString(AttrSizeHeight.Value)}px");
            }

            if (Object.Position != null)
            {
                GuiHelper.SetPosition(DomNode, @"absolute");
                GuiHelper.SetTop(DomNode, $"{Object.Position.top}px");
                GuiHelper.SetLeft(DomNode, $"{Object.Position.left}px");
            }
            GuiHelper.SetOverflow(DomNode, @"visible");
            GuiHelper.SetAttribute(XComponent, @"d", SvgPath);

            if (PathObject != null)
            {
                GuiHelper.SetAttribute(XComponent, @"fill-rule", PathObject.FillRule.ToString());
            }
        }
        protected override void BuildRendering()
        {
            GetCenterPoint();
            base.BuildRendering();
        }
        #endregion

        /// <summary>
        /// Uses the arc's stored center when both coordinates are numbers. Otherwise it derives the
        /// center from the arc's first point and start angle. Both results are made relative to the
        /// object's left and top.
        /// </summary>
        private void GetCenterPoint()
        {
            if (PathObject != null && Object.Position != null)
            {
                for (var i = 0; i < PathObject.Path.Count; i++)
                {
                    var pathItem = PathObject.Path[i];
                    if (pathItem.Instruction == InstructionType.Arc)
                    {
                        double centerX, centerY;
                        if (!double.IsNaN(pathItem.CenterX) && !double.IsNaN(pathItem.CenterY))
                        {
                            centerX = pathItem.CenterX - Object.Position.left;
                            centerY = pathItem.CenterY - Object.Position.top;
                        }
                        else
                        {
                            var starPoint = pathItem.Points[0];
                            // For example, StartAngle 90, GeometryWidth 100 and a first point with
                            // X 150 and left 0 give an angle of 0 rad and centerX 150 - 50 * cos 0
                            // = 100. With a width of 200 that becomes CenterRelativeX 50.
                            var angle = (pathItem.StartAngle - 90) * Math.PI / 180;
                            var widthArc = pathItem.GeometryWidth / 2;
                            var height = pathItem.GeometryHeight / 2;
                            centerX = starPoint.X - widthArc * Math.Cos(angle) - Object.Position.left;
                            centerY = starPoint.Y - height * Math.Sin(angle) - Object.Position.top;
                        }
                        var width = Object.Position.right - Object.Position.left;
                        var heightBound = Object.Position.bottom - Object.Position.top;
                        // A zero or negative extent leaves the previous percentage in place
                        // instead of dividing by it.
                        if (width > 0)
                        {
                            CenterRelativeX = centerX / width * 100;
                        }
                        if (heightBound > 0)
                        {
                            CenterRelativeY = centerY / heightBound * 100;
                        }
                        // Only the first arc instruction counts.
                        break;
                    }
                }
            }
        }
        protected override void SetColor(ColorExType color)
        {
            var colorString = SvgHelper.GetColorString(color, AttrSizeWidth, AttrSizeHeight, true, 100, CenterRelativeX, CenterRelativeY);
            if (XComponent != null)
            {
                SvgHelper.SetAttribute(XComponent, ColorPropertyName, colorString);
            }
        }
    }
}
