/*
 * Renders a polyline from a list of points inside a box fitted to those points. BuildRendering
 * finds the points' bounding top-left and inflates it. It then writes each point relative to that
 * corner into the SVG points attribute before the base rendering runs. Inflate places and sizes
 * the outer node from the inflated bounds for the listed line styles. SetColor paints the stroke
 * unless a Background is present. ClosedPolygon inherits all of this and changes only the
 * template, the colour property and the startup colour.
 */
using System;
using System.Xml;
using ElleLix.ViewEngine;

namespace ScreenDataContracts.SvgGenerator.Library
{
    /// <summary>
    /// Line
    /// </summary>
    internal class Line : Base<LineType>
    {
        protected override string TemplateId => "viewer_object_shape_Line";
        protected override string ColorPropertyName => "stroke";

        /// <summary>
        /// Holds the last points string written to XComponent, in the form "x,y x,y " with a
        /// trailing space.
        /// </summary>
        protected string AttrPoints
        {
            get; set;
        }

        protected override void HookDom(XmlElement domNode)
        {
            var domElements = ScreenObjectFactory.QuerySelectorAll(domNode, "#_xComponent");
            this.XComponent = (XmlElement)domElements[0];
        }

        protected override void BuildRenderingInitializer()
        {
        }

        protected override void BuildRendering()
        {
            var points = string.Empty;
            // Left and top start at int.MaxValue so the first point always replaces them. With no
            // points they stay at int.MaxValue and the points attribute ends up empty.
            AttrPositionLeft = AttrPositionTop = int.MaxValue;
            double positionRight = int.MinValue;
            double positionBottom = int.MinValue;

            for (var i = 0; i < Object.Points.Count; i++)
            {
                var point = Object.Points[i];

                if (point.X < AttrPositionLeft.Value) { AttrPositionLeft = point.X; }
                if (point.X > positionRight) { positionRight = point.X; }
                if (point.Y < AttrPositionTop.Value) { AttrPositionTop = point.Y; }
                if (point.Y > positionBottom) { positionBottom = point.Y; }
            }

            ParseInflate();

            // The inflated corner is used when it is set, and the raw point minimum otherwise. For
            // example, points (10,20) and (50,5) with no inflate give a corner of 10,5 and the
            // points string "0,15 40,0 ".
            var drawLeft = InflateLeft ?? AttrPositionLeft.Value;
            var drawTop = InflateTop ?? AttrPositionTop.Value;

            for (var i = 0; i < Object.Points.Count; i++)
            {
                var point = Object.Points[i];
                points += $"{ScreenObjectFactory.ToHtmlString(point.X - drawLeft)}," +
                    $"{ScreenObjectFactory.ToHtmlString(point.Y - drawTop)}" +
                    $" ";
            }

            AttrPoints = points;

            GuiHelper.SetAttribute(XComponent, "points", AttrPoints);

            base.BuildRendering();
        }

        protected override void Startup()
        {
            base.Startup();
        }

        protected override void Inflate()
        {
            // With neither a Border nor a Pen the node keeps its current placement and size; when
            // both are set, the Border's style is used.
            if (Object.Border == null && Object.Pen == null)
            {
                return;
            }
            var lineStyle = Object.Border != null ? Object.Border.Style.ToString() : Object.Pen.Style.ToString();

            // Only the style names listed here are placed and sized; any other style returns
            // before the width and height are set.
            switch (lineStyle)
            {
                case "NoLine":
                case "SolidLine":
                case "DashedLine":
                case "LongDashLine":
                case "ShortDashLine":
                case "DotsLine":
                case "DashDotDashLine":
                case "DashDotDotDashLine":
                    {
                        ParseInflate();
                        // A node that is its own wrapper is placed at the absolute inflated
                        // corner, with that corner as the matrix origin. Otherwise it is placed
                        // relative to the object's Position.
                        if (GetWrapperNodeAttr() == DomNode)
                        {
                            GuiHelper.SetTop(DomNode, $"{ScreenObjectFactory.ToHtmlString(InflateTop.Value)}px");
                            GuiHelper.SetLeft(DomNode, $"{ScreenObjectFactory.ToHtmlString(InflateLeft.Value)}px");
                            SetMatrixOrigin(InflateLeft.Value, InflateTop.Value);
                        }
                        else
                        {
                            GuiHelper.SetTop(DomNode, $"{ScreenObjectFactory.ToHtmlString(InflateTop.Value - Object.Position.top)}px");
                            GuiHelper.SetLeft(DomNode, $"{ScreenObjectFactory.ToHtmlString(InflateLeft.Value - Object.Position.left)}px");
                        }

                        break;
                    }
                default:
                    return;
            }

            // Each side is at least 1px, so a flat line still has a box: a horizontal line with
            // equal top and bottom gets a height of 1px.
            var drawWidth = $"{ScreenObjectFactory.ToHtmlString(Math.Max(Math.Abs(InflateRight.Value - InflateLeft.Value), 1))}px";
            var drawHeight = $"{ScreenObjectFactory.ToHtmlString(Math.Max(Math.Abs(InflateBottom.Value - InflateTop.Value), 1))}px";
            GuiHelper.SetWidth(DomNode, drawWidth);
            GuiHelper.SetHeight(DomNode, drawHeight);
        }

        /// <summary>
        /// With a Background present, colouring goes through the base class, which uses
        /// ColorPropertyName. Otherwise the colour is written straight to XComponent's stroke.
        /// </summary>
        protected override void SetColor(ColorExType color)
        {
            if (Object.Background != null)
            {
                base.SetColor(color);
                return;
            }
            var colorString =
                SvgHelper.GetColorString(color);
            GuiHelper.SetStroke(XComponent, colorString);
        }
    }
}
