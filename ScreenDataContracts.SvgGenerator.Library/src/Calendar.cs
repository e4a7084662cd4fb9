/*
 * Renders a calendar control whose component is the template's first child. The initializer always
 * positions the outer node absolutely. It takes only color and weight from the object's font while
 * fixing style, size and family, and it sets width and background when they are present. Startup
 * runs only SetAttrAttr.
 */
using System.Xml;

namespace ScreenDataContracts.SvgGenerator.Library
{
    internal class Calendar : Base<ElleLixCalendarType>
    {
        #region Abstract Implement
        protected override string TemplateId => @"viewer_object_action_Calendar";
        protected override ComponentTypes ComponentType => ComponentTypes.Regular;
        protected override bool Clickable => true;

        #endregion
        #region Method Override
        protected override void HookDom(XmlElement domNode)
        {
            // Expects the first child to be an element; no id lookup is done here.
            XComponent = domNode.FirstChild as XmlElement;
            XComponent.IsEmpty = false;
        }

        protected override void BuildRenderingInitializer()
        {
            GuiHelper.SetPosition(DomNode, @"absolute");

            if (Object.Position != null)
            {
                GuiHelper.SetTop(DomNode, $"{ScreenObjectFactory.ToHtmlString(AttrPositionTop.Value)}px");
                GuiHelper.SetLeft(DomNode, $"{ScreenObjectFactory.ToHtmlString(AttrPositionLeft.Value)}px");
            }
            GuiHelper.SetAttribute(XComponent, @"resize", @"none");
            if (Object.Font != null)
            {
                GuiHelper.SetStyle(XComponent, @"color", SvgHelper.GetColorString(Object.Font.FontColor));
                GuiHelper.SetFontWeight(XComponent, Object.Font.Font);
                GuiHelper.SetStyle(XComponent, @"font-style", @"Regular");
                GuiHelper.SetStyle(XComponent, @"font-size", @"5pt");
                GuiHelper.SetStyle(XComponent, @"font-family", @"Arial");
            }
            // Only the width is set here; no height is applied to the component.
            if (AttrSizeWidth != null)
            {
                GuiHelper.SetWidth(XComponent, $"{ScreenObjectFactory.ToHtmlString(AttrSizeWidth.Value)}px");
            }

            if (Object.Background != null)
            {
                GuiHelper.SetBackgroundColor(XComponent, Object.Background);
            }
        }

        protected override void Startup()
        {
            // Replaces the base Startup entirely rather than calling it first.
            SetAttrAttr();
        }
        #endregion
    }
}
