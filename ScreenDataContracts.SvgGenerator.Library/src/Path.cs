/*
 * Draws a path shape as an SVG path element and serves as the base for the other shape classes.
 * HookDom finds the component, and the initializer sizes and places the outer node and writes the
 * current d string and fill rule. BuildRendering runs the base rendering before AdjustPoints.
 * AdjustPoints copies the path instructions, shifts every point by the inflate left and top values
 * and hands the copy to CreateSvgPath, which rebuilds d and writes it to the component. Inflate
 * resizes the outer node for a border, and Startup applies the background color.
 */
using ScreenDataContracts.SvgGenerator.Library.Tools;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;

namespace ScreenDataContracts.SvgGenerator.Library
{
#pragma warning disable CA1505 // Avoid unmaintainable code
    internal class Path : Base<ObjectBase>
#pragma warning restore CA1505 // Avoid unmaintainable code
    {
        #region Abstract Implement
        protected override string TemplateId => @"viewer_object_shape_Path";
        #endregion
        #region Protected Property Override
        /// <summary>
        /// Holds the last d string from CreateSvgPath and is what the initializers write to the
        /// component.
        /// </summary>
        protected virtual string SvgPath { get; set; }
        #endregion
        #region Protected Property Member
        protected virtual PathType PathObject => Object as PathType;
        /// <summary>
        /// Yields a new empty list when there is no PathType, so callers can test Count without a
        /// null check. Items added to that list are not kept.
        /// </summary>
        protected virtual IList<GeometryInstructionType> AttrPath => PathObject?.Path ?? new List<GeometryInstructionType>();
        #endregion

        #region Method Override
        protected override void HookDom(XmlElement domNode)
        {
            var components = ScreenObjectFactory.QuerySelectorAll(domNode, @"#_xComponent");
            XComponent = components[0];
        }

        protected override void BuildRenderingInitializer()
        {
            if (AttrSizeWidth != null && AttrSizeHeight != null)
            {
                GuiHelper.SetWidth(DomNode, $"{ScreenObjectFactory.ToHtmlString(AttrSizeWidth.Value)}px");
                GuiHelper.SetHeight(DomNode, $"{ScreenObjectFactory.ToHtmlString(AttrSizeHeight.Value)}px");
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
            base.BuildRendering();
            // Points are shifted and d is rebuilt only after the base rendering has run.
            AdjustPoints();
        }

        protected override void Startup()
        {
            base.Startup();
            if (Object.Background != null)
            {
                SetColor(Object.Background);
            }
        }
        #endregion

        #region Protected Method
        /// <summary>
        /// Works on a copy so the object's own points never change. For example, point (120, 50)
        /// with InflateLeft 100 and InflateTop 40 becomes (20, 10).
        /// </summary>
        protected virtual void AdjustPoints()
        {
            var pathClone = ClonePath(AttrPath);
            foreach (var item in pathClone)
            {
                var points = item.Points;
                for (int i = 0; i < points.Count; i++)
                {
                    var p = points[i];
                    p.X -= InflateLeft.Value;
                    p.Y -= InflateTop.Value;
                }
            }
            CreateSvgPath(pathClone);
        }
        /// <summary>
        /// Starts from "M" and appends one segment per LineTo, CurveTo or Arc instruction, skipping
        /// any other kind. For a LineTo with points (0,0) and (10,5) the text grows to "ML0,0 L10,5
        /// ". The final trim and replace then give "M0,0 L10,5", so the first segment's L becomes
        /// the move-to.
        /// </summary>
        protected virtual void CreateSvgPath(IEnumerable<GeometryInstructionType> path)
        {
            string d;
            string pathString = @"M";
            double radiusX, radiusY;
            double angle, largeArcFlag, sweepFlag;
            foreach (var item in path)
            {
                var points = item.Points;
                d = @"L";
                // A CurveTo with four points becomes "L p0 C p1 p2 p3": a line to the start
                // followed by a cubic curve.
                if (item.Instruction == InstructionType.LineTo || item.Instruction == InstructionType.CurveTo)
                {
                    for (var i = 0; i < points.Count; i++)
                    {
                        var p = points[i];
                        // Only the second point is preceded by the instruction letter (L or C); every other
                        // point is written as a bare coordinate pair.
                        if (i == 1)
                        {
                            d += $"{(item.Instruction == InstructionType.CurveTo ? "C" : "L")}{ScreenObjectFactory.ToHtmlString(p.X)},{ScreenObjectFactory.ToHtmlString(p.Y)} ";
                        }
                        else
                        {
                            d += $"{ScreenObjectFactory.ToHtmlString(p.X)},{ScreenObjectFactory.ToHtmlString(p.Y)} ";
                        }
                    }
                    pathString += d;
                }
                else if (item.Instruction == InstructionType.Arc)
                {
                    // Radii are half the geometry width and height. points[0] is joined with a
                    // line-to, and points[1] is the arc's end point.
                    radiusX = item.GeometryWidth / 2;
                    radiusY = item.GeometryHeight / 2;
                    angle = ScreenObjectFactory.ToHtmlDecimal(item.StartAngle);
                    // An angle of exactly 0 is written as 0.00001, so the rotation field is never
                    // 0.
                    angle = (angle == 0) ? 0.00001 : angle;
                    // For example, SweepAngle -270 gives large-arc 1 and sweep 0, while SweepAngle
                    // 90 gives large-arc 0 and sweep 1.
                    largeArcFlag = (Math.Abs(item.SweepAngle) >= 180) ? 1 : 0;
                    sweepFlag = (item.SweepAngle > 0) ? 1 : 0;
                    // http://www.w3.org/2000/svg
                    // A rx ry x-axis-rotation large-arc-flag sweep-flag x y
                    // ArcType
                    pathString += $"L{ScreenObjectFactory.ToHtmlString(points[0].X)},{ScreenObjectFactory.ToHtmlString(points[0].Y)}A{ScreenObjectFactory.ToHtmlString(radiusX)},{ScreenObjectFactory.ToHtmlString(radiusY)},{ScreenObjectFactory.ToHtmlString(angle)},{largeArcFlag},{sweepFlag},{ScreenObjectFactory.ToHtmlString(points[1].X)},{ScreenObjectFactory.ToHtmlString(points[1].Y)} ";
                }
            }

            SvgPath = pathString.Trim().Replace(@"ML", @"M");
            SvgHelper.SetAttribute(XComponent, @"d", SvgPath);
        }
        /// <summary>
        /// Does nothing when there is no border, or for border styles outside -1 to 9 or in 2 to 4.
        /// Otherwise ParseInflate fills the Inflate values. These then set the outer node's offset
        /// and size and the component's size and x, y offset.
        /// </summary>
        protected override void Inflate()
        {
            var border = GetBorder();
            if (border == null)
            {
                return;
            }
            var styleValue = (int)border.Style;
            if (styleValue < -1 || styleValue > 9 || (styleValue >= 2 && styleValue <= 4))
            {
                return;
            }
            string strLeft, strTop;
            ParseInflate();
            // When the wrapper node is DomNode, the inflate offsets are used as they are and also
            // set the matrix origin. Otherwise they are made relative to the object's position;
            // for example, InflateTop 45 with top 50 gives -5px.
            if (GetWrapperNodeAttr() == DomNode)
            {
                GuiHelper.SetTop(DomNode, $"{ScreenObjectFactory.ToHtmlString(InflateTop.Value)}px");
                GuiHelper.SetLeft(DomNode, $"{ScreenObjectFactory.ToHtmlString(InflateLeft.Value)}px");
                SetMatrixOrigin(InflateLeft, InflateTop);
            }
            else
            {
                GuiHelper.SetTop(DomNode, $"{ScreenObjectFactory.ToHtmlString(InflateTop.Value - Object.Position.top)}px");
                GuiHelper.SetLeft(DomNode, $"{ScreenObjectFactory.ToHtmlString(InflateLeft.Value - Object.Position.left)}px");
            }
            // strLeft carries the width and strTop the height, each the absolute span between the
            // inflate edges. For example, left 8 and right 112 give 104px.
            strLeft = $"{ScreenObjectFactory.ToHtmlString(Math.Abs(InflateRight.Value - InflateLeft.Value))}px";
            strTop = $"{ScreenObjectFactory.ToHtmlString(Math.Abs(InflateBottom.Value - InflateTop.Value))}px";
            GuiHelper.SetWidth(DomNode, strLeft);
            GuiHelper.SetHeight(DomNode, strTop);
            GuiHelper.SetAttribute(XComponent, @"width", $"{ScreenObjectFactory.ToHtmlString(AttrSizeWidth.Value)}px");
            GuiHelper.SetAttribute(XComponent, @"height", $"{ScreenObjectFactory.ToHtmlString(AttrSizeHeight.Value)}px");
            // The component is offset inside the enlarged box by InflateFactor on both axes.
            GuiHelper.SetAttribute(XComponent, @"x", $"{ScreenObjectFactory.ToHtmlString(InflateFactor.Value)}px");
            GuiHelper.SetAttribute(XComponent, @"y", $"{ScreenObjectFactory.ToHtmlString(InflateFactor.Value)}px");
        }
#pragma warning disable CA1822 // Mark members as static
        /// <summary>
        /// Returns null for null input. Otherwise it copies each instruction's height, width, kind,
        /// start and sweep angles and point coordinates into new objects. Other members keep their
        /// defaults, and Points stays null where the source has none.
        /// </summary>
        [SuppressMessage(@"Microsoft.Performance", @"CA1822:MarkMembersAsStatic")]
        protected IEnumerable<GeometryInstructionType> ClonePath(IEnumerable<GeometryInstructionType> path)
#pragma warning restore CA1822 // Mark members as static
        {
            if (path == null)
            {
                return path;
            }
            var pathClone = new List<GeometryInstructionType>();
            GeometryInstructionType pathItem;
            GeometryPointType pointItem;
            foreach (var item in path)
            {
                pathItem = new GeometryInstructionType
                {
                    GeometryHeight = item.GeometryHeight,
                    GeometryWidth = item.GeometryWidth,
                    Instruction = item.Instruction,
                    StartAngle = item.StartAngle,
                    SweepAngle = item.SweepAngle
                };
                pathClone.Add(pathItem);

                if (item.Points != null)
                {
                    pathItem.Points = new List<GeometryPointType>();
                    foreach (var point in item.Points)
                    {
                        pointItem = new GeometryPointType
                        {
                            X = point.X,
                            Y = point.Y
                        };
                        pathItem.Points.Add(pointItem);
                    }
                }
            }
            // ToArray copies the items, so clearing the list afterwards leaves the returned array
            // intact.
            var result = pathClone.ToArray();
            pathClone.Clear();
            pathClone = null;
            return result;
        }
        #endregion
    }
}
