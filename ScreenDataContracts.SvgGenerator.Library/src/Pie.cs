/*
 * Renders a pie slice as a Path. AttrPath lazily copies PathObject.Path into a private cached
 * list, so the edits made in BuildRendering change the copy and not PathObject. BuildRendering
 * first computes the ellipse centre as a percentage of the box (GetCenterPoint). It then adjusts
 * the angles for a near-full circle and defers to the base rendering. Startup colours the shape
 * from Background, passing those centre percentages to SvgHelper.GetColorString.
 */
using System;
using System.Collections.Generic;

namespace ScreenDataContracts.SvgGenerator.Library
{
    class Pie: Path
    {
        protected override string TemplateId
        {
            get { return "viewer_object_shape_Pie"; }
        }

        /// <summary>
        /// The copy is cached after the first access. When PathObject is null, a new empty list is
        /// returned each time and is not cached, so edits to it are lost.
        /// </summary>
        protected override IList<GeometryInstructionType> AttrPath
        {
            get
            {
                if (attrPath != null)
                {
                    return attrPath;
                }

                if (PathObject != null)
                {
                    attrPath = new List<GeometryInstructionType>(PathObject.Path);
                    return attrPath;
                }
                else
                {
                    return new List<GeometryInstructionType>();
                }
            }
        }

        private IList<GeometryInstructionType> attrPath;
        /// <summary>
        /// A percentage of the width, not pixels. It stays 0 unless GetCenterPoint finds an ellipse
        /// and a positive width.
        /// </summary>
        private double CenterRelativeX { get; set; }

        private double CenterRelativeY { get; set; }

        protected override void BuildRenderingInitializer()
        {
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

            GuiHelper.SetOverflow(DomNode, "visible");
            GuiHelper.SetAttribute(XComponent, "d", SvgPath);

            if (PathObject != null)
            {
                // Writes the enum member's name as the fill-rule value.
                GuiHelper.SetAttribute(XComponent, "fill-rule", PathObject.FillRule.ToString());
            }
        }

        protected override void BuildRendering()
        {
            // Runs before the instruction list is edited, because GetCenterPoint reads AttrPath[1]
            // and the removals below shift the indices.
            GetCenterPoint();
            // For a sweep whose magnitude is over 359 degrees, the first and last instructions are
            // dropped, so the ellipse moves from index 1 to index 0 and gets a tiny non-zero
            // StartAngle. Example: [move, ellipse(360), line, close] becomes [ellipse, line]. With
            // fewer than two instructions nothing is changed.
            if (AttrPath.Count >= 3 && Math.Abs(AttrPath[1].SweepAngle) > 359.0)
            {
                AttrPath.RemoveAt(0);
                AttrPath.RemoveAt(AttrPath.Count - 1);
                AttrPath[0].StartAngle = 0.00001;
            }
            else if (AttrPath.Count >= 2)
                AttrPath[1].StartAngle = 0.00001;

            base.BuildRendering();
        }

        protected override void Startup()
        {
            base.Startup();
            // The fill comes from Object.Background, and the centre values are those stored by
            // GetCenterPoint during BuildRendering.
            SetColor(Object.Background);
        }

        /// <summary>
        /// Nothing is written when XComponent is null. The colour goes to whatever
        /// ColorPropertyName names.
        /// </summary>
        protected override void SetColor(ColorExType color)
        {
            string colorString = SvgHelper.GetColorString(
                color, 
                AttrSizeWidth, 
                AttrSizeHeight, 
                true, 
                100, 
                CenterRelativeX, 
                CenterRelativeY);

            if (XComponent != null)
            {
                SvgHelper.SetAttribute(XComponent, ColorPropertyName, colorString);
            }
        }

        /// <summary>
        /// Finds the ellipse centre relative to the pie's box and stores it in percent; it does
        /// nothing unless the second instruction is an ellipse and the position is set.
        /// </summary>
        private void GetCenterPoint()
        {
            if (AttrPath.Count >= 2 && AttrPath[1].Instruction == InstructionType.Ellipse && Object.Position != null)
            {
                var ellipse = AttrPath[1];

                double centerX;
                double centerY;
                // A known centre is made relative to the position. Example: CenterX 150 with
                // Position.left 100 gives centerX 50.
                if (!double.IsNaN(ellipse.CenterX) && !double.IsNaN(ellipse.CenterY))
                {
                    centerX = ellipse.CenterX - Object.Position.left;
                    centerY = ellipse.CenterY - Object.Position.top;
                }
                else
                {
                    // Otherwise the centre is worked back from the first point, which lies at
                    // angle StartAngle - 90 degrees on the ellipse. Example: StartAngle 90 gives
                    // angle 0; with pt.X 200 and GeometryWidth 100 (radiusX 50), centerX is 150
                    // minus the left position, and centerY is pt.Y minus the top.
                    var pt = ellipse.Points[0];
                    var angleInRadian = ((ellipse.StartAngle - 90) * Math.PI) / 180.0;
                    var radiusX = ellipse.GeometryWidth / 2.0;
                    var radiusY = ellipse.GeometryHeight / 2.0;

                    centerX = pt.X - radiusX * Math.Cos(angleInRadian) - (AttrPositionLeft ?? Object.Position.left);
                    centerY = pt.Y - radiusY * Math.Sin(angleInRadian) - (AttrPositionTop ?? Object.Position.top);
                }

                var width = AttrSizeWidth ?? Object.Position.right - Object.Position.left;
                var height = AttrSizeHeight ?? Object.Position.bottom - Object.Position.top;

                // A zero or negative size leaves the earlier value, 0 by default, in place of a
                // division by zero. Example: centerX 50 over a width of 200 gives 25.
                if (width > 0)
                {
                    CenterRelativeX = (centerX / width) * 100;
                }
                if (height > 0)
                {
                    CenterRelativeY = (centerY / height) * 100;
                }
            }
        }
    }
}
