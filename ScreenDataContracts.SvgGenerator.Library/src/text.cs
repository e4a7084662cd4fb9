/*
 * Renders a text action object straight onto its outer DOM node. Font, color, alignment, position
 * and size are set as styles, and vertical alignment is added before base rendering. At startup
 * the background goes to background-color by briefly switching the color property name. Plain
 * Ellelix text is allowed to overflow.
 */
using System;
using System.Xml;

namespace ScreenDataContracts.SvgGenerator.Library
{
    // ReSharper disable once IdentifierTypo
    internal class Text : Base<TextType>
    {
        protected override string TemplateId => "viewer_object_action_Text";
        protected override ComponentTypes ComponentType => ComponentTypes.Regular;

        /// <summary>
        /// This field backs ColorPropertyName. A null or empty value falls back to the base name,
        /// and Startup switches it temporarily.
        /// </summary>
        private string colorPropertyName = "color";

        protected override string ColorPropertyName
        {
            get {
                return String.IsNullOrEmpty(this.colorPropertyName) ? base.ColorPropertyName : this.colorPropertyName;
            }
        }

        protected override void HookDom(XmlElement domNode)
        {
            // Marking the node non-empty makes it serialize with a separate closing tag rather
            // than as a self-closing element.
            DomNode.IsEmpty = false;
            XComponent = domNode;
        }

        protected override void BuildRenderingInitializer()
        {
            if (Object.Font != null)
            {
                GuiHelper.SetTextDecoration(XComponent, Object.Font.Font);
                GuiHelper.SetColor(XComponent, Object.Font.FontColor);
                GuiHelper.SetFontStyle(XComponent, Object.Font.Font);
                GuiHelper.SetFontWeight(XComponent, Object.Font.Font);
                GuiHelper.SetFontSize(XComponent, Object.Font.Font);
                GuiHelper.SetFontFamily(XComponent, Object.Font.Font);
            }

            GuiHelper.SetTextAlign(XComponent, Object.Align);
            // Without a Position, top and left are skipped, but the size is still set and needs
            // both size values.
            if (Object.Position != null)
            {
                GuiHelper.SetTop(XComponent, this.AttrPositionTop.Value.ToHtmlString() + "px");
                GuiHelper.SetLeft(XComponent, this.AttrPositionLeft.Value.ToHtmlString() + "px");
            }

            GuiHelper.SetSize(XComponent, this.AttrSizeWidth.Value, this.AttrSizeHeight.Value);
        }

        protected override void BuildRendering()
        {
            GuiHelper.SetAlignVertical(XComponent, Object.AlignVertical);
            base.BuildRendering();
        }

        protected override void Startup()
        {
            base.Startup();
            // While the field holds background-color, the background call writes that property. It
            // is reset to color right after, so later color writes target the text color again.
            this.colorPropertyName = "background-color";
            if (Object.Background != null)
                this.SetCssColor(Object.Background);

            this.colorPropertyName = "color";
            // The exact type check leaves subclasses of TextType clipped; only plain Ellelix
            // text is allowed to overflow.
            if (this.Engine == EngineTypes.Ellelix && this.Object.GetType() == typeof(TextType))
            {
                this.SvgHelper.SetOverflow(this.DomNode, "visible");
            }
        }
    }
}
