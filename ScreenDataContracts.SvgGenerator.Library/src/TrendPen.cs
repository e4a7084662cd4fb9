/*
 * Renders a trend pen as a path with a separate fill element and a clip rectangle. The initializer
 * sizes and positions the outer node, writes the path data and fill rule, shrinks the clip
 * rectangle to zero and makes the fills transparent. Inflate later sizes the fill and clip
 * rectangle from the amount that ParseInflate computes. SetColor paints only the fill element.
 */
using System;
using System.Xml;

namespace ScreenDataContracts.SvgGenerator.Library
{
    // ReSharper disable once IdentifierTypo
    internal class TrendPen : Path
    {
        private XmlElement xmlClipPath;

        private XmlElement xmlClipPathRect;

        private XmlElement xmlFill;

        protected override string TemplateId => "viewer_object_shape_TrendPen";

        protected override void HookDom(XmlElement domNode)
        {
            var res = ScreenObjectFactory.QuerySelectorAll(
                domNode, "#_xClipPath", "#_xClipPathRect", "#_xFill", "#_xComponent");
            this.xmlClipPath = res[0];
            this.xmlClipPathRect = res[1];
            this.xmlFill = res[2];
            XComponent = res[3];
        }

        protected override void BuildRenderingInitializer()
        {
            // Size and position are written only when both values of each pair exist; otherwise
            // the node keeps what the template gives it.
            if (this.AttrSizeHeight != null && this.AttrSizeWidth != null)
            {
                GuiHelper.SetAttribute(DomNode, "width", this.AttrSizeWidth.Value.ToHtmlString() + "px");
                GuiHelper.SetAttribute(DomNode, "height", this.AttrSizeHeight.Value.ToHtmlString() + "px");
            }

            if (this.AttrPositionLeft != null && this.AttrPositionTop != null)
            {
                GuiHelper.SetPosition(DomNode, "absolute");
                GuiHelper.SetTop(DomNode, this.AttrPositionTop.Value.ToHtmlString() + "px");
                GuiHelper.SetLeft(DomNode, this.AttrPositionLeft.Value.ToHtmlString() + "px");
            }

            // Hidden overflow crops anything drawn outside the node's box.
            GuiHelper.SetOverflow(DomNode, "hidden");
            GuiHelper.SetAttribute(XComponent, "d", this.SvgPath);
            if (PathObject != null)
                GuiHelper.SetAttribute(XComponent, "fill-rule", this.PathObject.FillRule.ToString());

            // The clip rectangle starts with zero size, and Inflate later gives it real
            // dimensions.
            GuiHelper.SetAttribute(xmlClipPathRect, "x", "0");
            GuiHelper.SetAttribute(xmlClipPathRect, "y", "0");
            GuiHelper.SetAttribute(xmlClipPathRect, "width", "0");
            GuiHelper.SetAttribute(xmlClipPathRect, "height", "0");

            // Everything starts transparent; SetColor later writes the fill element's color.
            GuiHelper.SetAttribute(xmlFill, "fill", "transparent");
            GuiHelper.SetAttribute(xmlFill, "stroke", "transparent");
            GuiHelper.SetAttribute(XComponent, "fill", "transparent");
        }

        /// <summary>
        /// The inflate amount is half the line width, so the stroke fits outside the position box.
        /// For example, width 3 gives 1.5, which Ellelix rounds up to 2, and then left 10 becomes
        /// 8 and right 50 becomes 52.
        /// </summary>
        protected override void ParseInflate()
        {
            if (Object.Border == null && Object.Pen == null)
                return;

            // Border width wins over pen width, and the early return above means at least one of
            // them is set here.
            uint inflateConst = Object.Border != null ? (uint)Object.Border.Width : Object.Pen.Width;

            // Dividing by 2.0 keeps half pixels for odd widths on other engines; width 3 stays
            // 1.5.
            this.InflateFactor = inflateConst / 2.0;
            if (this.Engine == EngineTypes.Ellelix)
                this.InflateFactor = Math.Ceiling(this.InflateFactor.Value);

            // Each edge moves outward by the same amount, so the box grows by twice the factor in
            // each direction.
            this.InflateRight = Object.Position.right + InflateFactor;
            this.InflateBottom = Object.Position.bottom + InflateFactor;
            this.InflateLeft = Object.Position.left - InflateFactor;
            this.InflateTop = Object.Position.top - InflateFactor;
        }

        protected override void Inflate()
        {
            base.Inflate();
            // The fill is sized like the component and offset by the inflate amount to line up
            // with it.
            GuiHelper.SetAttribute(xmlFill, "width", this.AttrSizeWidth.Value.ToHtmlString() + "px");
            GuiHelper.SetAttribute(xmlFill, "height", this.AttrSizeHeight.Value.ToHtmlString() + "px");
            GuiHelper.SetAttribute(xmlFill, "x", this.InflateFactor.Value.ToHtmlString() + "px");
            GuiHelper.SetAttribute(xmlFill, "y", this.InflateFactor.Value.ToHtmlString() + "px");

            GuiHelper.SetAttribute(xmlClipPathRect, "width", this.AttrSizeWidth.Value.ToHtmlString() + "px");
            // The clip height adds the margin above and below while the width does not, so height
            // 20 with factor 2 gives 24px. Because y is 0, the vertical margins stay inside the
            // clip.
            GuiHelper.SetAttribute(xmlClipPathRect, "height", (this.AttrSizeHeight.Value + (this.InflateFactor.Value * 2)).ToHtmlString() + "px");
            GuiHelper.SetAttribute(xmlClipPathRect, "x", this.InflateFactor.Value.ToHtmlString() + "px");
            GuiHelper.SetAttribute(xmlClipPathRect, "y", "0px");
        }

        protected override void SetColor(ColorExType color)
        {
            // A null color leaves the fill unchanged.
            if (color == null)
                return;

            // The size is passed along with the color, so the color string can depend on the
            // element's dimensions.
            var colorString = this.SvgHelper.GetColorString(
                color, this.AttrSizeWidth, this.AttrSizeHeight);

            // The fill is written only when the template lookup found the fill element.
            if (xmlFill != null)
            {
                this.SvgHelper.SetAttribute(
                    xmlFill, this.ColorPropertyName, colorString);
            }
        }

        /// <summary>
        /// Empty override, so the path's points are not adjusted here.
        /// </summary>
        protected override void AdjustPoints() { }
    }
}
