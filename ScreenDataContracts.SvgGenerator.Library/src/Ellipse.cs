/*
 * Renders an ellipse as an SVG ellipse element whose centre and radii come from the object's size.
 * HookDom binds the group and the ellipse element from the template. BuildRenderingInitializer
 * sets the outer node's width, height and position. Startup then applies the background colour and
 * calls ParseCenter, which calls ParseRoundness to resize the outer node to the inflated bounds
 * and set the radii. Objects whose Type is not Ellipse are still built but get a class that hides
 * them.
 */
using System;
using ElleLix.ViewEngine;
using System.Xml;
using System.Diagnostics.CodeAnalysis;

namespace ScreenDataContracts.SvgGenerator.Library
{
    /// <summary>
    /// Ellipse
    /// </summary>
    internal class Ellipse : Base<EllipseType>
    {
        protected override string TemplateId => "viewer_object_shape_Ellipse";

        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        private XmlElement xmlGroup; // the foreground is XComponent,so the xmlGroup is unused

        protected override void HookDom(XmlElement domNode)
        {
            // Index 0 is the group and index 1 the drawn ellipse, matching the order of the
            // selectors.
            var xmlElements = ScreenObjectFactory.QuerySelectorAll(domNode, "#_xGroup", "#_xComponent");
            xmlGroup = (XmlElement)xmlElements[0];
            XComponent = (XmlElement)xmlElements[1];
        }

        protected override void BuildRenderingInitializer()
        {
            // Width and height are written as bare SVG attributes with no unit. Both values must
            // be present, since .Value is read without a check.
            GuiHelper.SetAttribute(DomNode, "width", $"{ScreenObjectFactory.ToHtmlString(AttrSizeWidth.Value)}");
            GuiHelper.SetAttribute(DomNode, "height", $"{ScreenObjectFactory.ToHtmlString(AttrSizeHeight.Value)}");

            if (Object.Position != null)
            {
                GuiHelper.SetPosition(DomNode, "absolute");
                GuiHelper.SetTop(DomNode, $"{ScreenObjectFactory.ToHtmlString(AttrPositionTop.Value)}px");
                GuiHelper.SetLeft(DomNode, $"{ScreenObjectFactory.ToHtmlString(AttrPositionLeft.Value)}px");
            }
        }

        protected override void Startup()
        {
            base.Startup();

            SetColor(Object.Background);

            ParseCenter();

            // Only the Ellipse style stays visible; any other EllipseTypeStyle gets the invisible
            // class but is otherwise laid out the same way.
            if (Object.Type != EllipseTypeStyle.Ellipse)
            {
                GuiHelper.AddClass(DomNode, "viewer-style-common-invisible");
            }
        }

        #region private function

        /// <summary>
        /// Sets cx and cy to half the object's size plus half the border width, then calls
        /// ParseRoundness. With no XComponent it returns before either step.
        /// </summary>
        private void ParseCenter()
        {
            if (XComponent == null)
            {
                return;
            }

            // Border comes from Border, then Pen, then 0; for the Ellelix engine it is twice the
            // inflate factor instead.
            double border = Object.Border != null ? Object.Border.Width : Object.Pen != null ? Object.Pen.Width : 0;
            if (Engine == EngineTypes.Ellelix)
            {
                border = InflateFactor.Value * 2;
            }
            // For example, width 100, height 60 and border 2 give a centre of 51,31. On the
            // Ellelix engine with an inflate factor of 1.5, the border becomes 3 and the centre
            // 51.5,31.5, which is floored to 51,31.
            var center_x = AttrSizeWidth.Value / 2 + border / 2;
            var center_y = AttrSizeHeight.Value / 2 + border / 2;
            // The Ellelix engine floors the centre to whole pixels; other engines keep the
            // fraction.
            if (Engine == EngineTypes.Ellelix)
            {
                GuiHelper.SetAttribute(XComponent, "cx", $"{ScreenObjectFactory.ToHtmlString(Math.Floor(center_x))}");
                GuiHelper.SetAttribute(XComponent, "cy", $"{ScreenObjectFactory.ToHtmlString(Math.Floor(center_y))}");
            }
            else
            {
                GuiHelper.SetAttribute(XComponent, "cx", $"{center_x}");
                GuiHelper.SetAttribute(XComponent, "cy", $"{center_y}");
            }

            ParseRoundness();
        }

        private void ParseRoundness()
        {
            if (XComponent == null)
            {
                return;
            }

            double x_roundness = Object.Roundness != null ? Object.Roundness.X : 0;
            double y_roundness = Object.Roundness != null ? Object.Roundness.Y : 0;

            // The outer node takes the inflated bounds, clamped at zero, so a right edge left of
            // the left edge gives width 0 rather than a negative size.
            double width = Math.Max(0, InflateRight.Value - InflateLeft.Value);
            double height = Math.Max(0, InflateBottom.Value - InflateTop.Value);
            GuiHelper.SetSize(DomNode, width, height);
            // When DomNode is its own wrapper it is placed at the absolute inflated corner, and
            // that corner becomes the matrix origin. Otherwise it is placed relative to the
            // object's own top-left position.
            if (GetWrapperNodeAttr() == DomNode)
            {
                GuiHelper.SetTop(DomNode, $"{ScreenObjectFactory.ToHtmlString(InflateTop.Value)}px");
                GuiHelper.SetLeft(DomNode, $"{ScreenObjectFactory.ToHtmlString(InflateLeft.Value)}px");
                SetMatrixOrigin(InflateLeft, InflateTop);
            }
            else
            {
                GuiHelper.SetTop(DomNode, $"{ScreenObjectFactory.ToHtmlString(InflateTop.Value - AttrPositionTop.Value)}px");
                GuiHelper.SetLeft(DomNode, $"{ScreenObjectFactory.ToHtmlString(InflateLeft.Value - AttrPositionLeft.Value)}px");
            }

            // The radii are always half of the object's width and height; for example, 100 by 60
            // gives rx 50 and ry 30.
            x_roundness = AttrSizeWidth.Value / 2;
            y_roundness = AttrSizeHeight.Value / 2;

            GuiHelper.SetAttribute(XComponent, "rx", $"{ScreenObjectFactory.ToHtmlString(x_roundness)}");
            GuiHelper.SetAttribute(XComponent, "ry", $"{ScreenObjectFactory.ToHtmlString(y_roundness)}");
        }
        #endregion
    }
}
