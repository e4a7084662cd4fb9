/*
 * Renders a button element from a template with nested div, image and span elements. HookDom finds
 * six elements by id and keeps them in properties. BuildRenderingInitializer then places the outer
 * node, applies font and size to the component and pins the inner elements to its top-left corner.
 * BuildRendering runs the base rendering and then paints the background, either as a solid CSS
 * color or as a linear-gradient background image. The colorPropertyName field is the state shared
 * between SetFillColor and the ColorPropertyName override.
 */
using System.Xml;

namespace ScreenDataContracts.SvgGenerator.Library
{
    internal class Button : Base<ButtonType>
    {
        #region Abstract Implement
        protected override string TemplateId => @"viewer_object_action_Button";

        protected override ComponentTypes ComponentType => ComponentTypes.Regular;

        /// <summary>
        /// Returns the field whenever it is non-empty. The field starts as "color", and
        /// SetFillColor switches it to "background-color" only around its SetCssColor call.
        /// </summary>
        protected override string ColorPropertyName => string.IsNullOrEmpty(colorPropertyName) ? base.ColorPropertyName : colorPropertyName;
        #endregion
        public XmlElement XDiv { get; private set; }
        public XmlElement XImg { get; private set; }
        public XmlElement XSpan { get; private set; }
        public XmlElement XParentSpanImg { get; private set; }
        public XmlElement XSpanImg { get; private set; }
        #region Method Override
        protected override void HookDom(XmlElement domNode)
        {
            // The assignments below read the results by index, so adding or reordering ids here
            // means changing those assignments too.
            var components = ScreenObjectFactory.QuerySelectorAll(domNode,
                @"#_xComponent",
                @"#_xDiv",
                @"#_xImg",
                @"#_xSpan",
                @"#_xParentSpanImg",
                @"#_xSpanImg");

            XComponent = components[0];
            XDiv = components[1];
            XImg = components[2];
            XSpan = components[3];
            XParentSpanImg = components[4];
            XSpanImg = components[5];

            // With IsEmpty false these elements are written as open and close tag pairs instead of
            // self-closing tags, even when they have no children.
            XDiv.IsEmpty = false;
            XSpan.IsEmpty = false;
            XSpanImg.IsEmpty = false;
        }

        protected override void BuildRenderingInitializer()
        {
            if (Object.Position != null)
            {
                GuiHelper.SetPosition(DomNode, @"absolute");
                GuiHelper.SetTop(DomNode, $"{ScreenObjectFactory.ToHtmlString(AttrPositionTop.Value)}px");
                GuiHelper.SetLeft(DomNode, $"{ScreenObjectFactory.ToHtmlString(AttrPositionLeft.Value)}px");
            }
            if (Object.Font != null)
            {
                // Text decoration goes to the component and both spans; color, style, weight, size
                // and family go only to the component.
                GuiHelper.SetTextDecoration(XComponent, Object.Font.Font);
                GuiHelper.SetColor(XComponent, Object.Font.FontColor);
                GuiHelper.SetFontStyle(XComponent, Object.Font.Font);
                GuiHelper.SetFontWeight(XComponent, Object.Font.Font);
                GuiHelper.SetFontSize(XComponent, Object.Font.Font);
                GuiHelper.SetFontFamily(XComponent, Object.Font.Font);
                GuiHelper.SetTextDecoration(XSpan, Object.Font.Font);
                GuiHelper.SetTextDecoration(XSpanImg, Object.Font.Font);
            }
            GuiHelper.SetOverflow(XComponent, @"hidden");
            GuiHelper.SetWhiteSpace(XComponent, @"nowrap");
            GuiHelper.SetSize(XComponent, AttrSizeWidth.Value, AttrSizeHeight.Value);
            // The inner div, image and image parent span are pinned to the component's top-left
            // corner only when the object has a position.
            if (Object.Position != null)
            {
                GuiHelper.SetPosition(XDiv, @"absolute");
                GuiHelper.SetTop(XDiv, @"0px");
                GuiHelper.SetLeft(XDiv, @"0px");

                GuiHelper.SetPosition(XImg, @"absolute");
                GuiHelper.SetTop(XImg, @"0px");
                GuiHelper.SetLeft(XImg, @"0px");

                GuiHelper.SetPosition(XParentSpanImg, @"absolute");
                GuiHelper.SetTop(XParentSpanImg, @"0px");
                GuiHelper.SetLeft(XParentSpanImg, @"0px");
            }
            GuiHelper.SetBoxSizing(XDiv, @"border-box");
            GuiHelper.SetBoxSizing(XImg, @"border-box");
        }

        protected override void BuildRendering()
        {
            base.BuildRendering();
            if (Object.Background != null)
            {
                SetFillColor(Object.Background);
            }
        }
        #endregion
        #region Virtual Method
        protected virtual void SetFillColor(ColorExType color)
        {
            // A solid style becomes a CSS background color and a linear style becomes a gradient
            // on XComponent; any other style leaves the background untouched.
            if (color.Style == ColorGradientStyle.Solid)
            {
                colorPropertyName = @"background-color";
                if (Object.Background != null)
                {
                    SetCssColor(Object.Background);
                }
                // Resets to "color" rather than to the previous value, so later reads of
                // ColorPropertyName see the default again.
                colorPropertyName = @"color";
                return;
            }
            if (color.Style == ColorGradientStyle.Linear)
            {
                SetLinearGradient(XComponent, color);
            }
        }
        /// <summary>
        /// Builds the gradient arguments from the angle plus 90 and each stop's offset as a
        /// percentage. For example, angle 0 with stops at offsets 0 and 0.5 gives "90deg, c1 0%, c2
        /// 50%", and the last stop has no trailing comma.
        /// </summary>
        private void SetLinearGradient(XmlElement obj, ColorExType color)
        {
            double? angle = color.Angle + 90;
            var str = $"{angle}deg, ";
            var result = str;
            for (int i = 0; i < color.Stops.Count; i++)
            {
                var stop = color.Stops[i];
                if (i != color.Stops.Count - 1)
                {
                    result += $"{GuiHelper.GetColorString(stop.Color)} {stop.Offset * 100}%, ";
                }
                else
                {
                    result += $"{GuiHelper.GetColorString(stop.Color)} {stop.Offset * 100}%";
                }
            }
            // The same gradient is written five times, with the vendor-prefixed forms first and
            // the unprefixed form last.
            GuiHelper.SetBackgroundImage(obj, $"-webkit-linear-gradient({result})");
            GuiHelper.SetBackgroundImage(obj, $"-moz-linear-gradient({result})");
            GuiHelper.SetBackgroundImage(obj, $"-o-linear-gradient({result})");
            GuiHelper.SetBackgroundImage(obj, $"-ms-linear-gradient({result})");
            GuiHelper.SetBackgroundImage(obj, $"linear-gradient({result})");
        }
        #endregion
        private string colorPropertyName = @"color";

    }
}
