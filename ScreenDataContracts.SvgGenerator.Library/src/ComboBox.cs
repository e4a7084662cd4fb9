/*
 * Renders a combo box object onto a single inner element found in its template. HookDom captures
 * that element as XComponent, and BuildRenderingInitializer then styles both it and the outer
 * DomNode. The outer node gets the absolute position and size. The inner element gets background,
 * font and the same size, and it is made to receive pointer events.
 */
using System;
using System.Xml;
using ElleLix.ViewEngine;

namespace ScreenDataContracts.SvgGenerator.Library
{
    internal class ComboBox : Base<ComboBoxType>
    {
        protected override string TemplateId => "viewer_object_action_ComboBox";
        protected override ComponentTypes ComponentType => ComponentTypes.Regular;
        protected override bool Clickable => true;

        protected override void BuildRenderingInitializer()
        {
            if (Object.Position != null)
            {
                GuiHelper.SetPosition(DomNode, "absolute");
                GuiHelper.SetTop(DomNode, $"{ScreenObjectFactory.ToHtmlString(AttrPositionTop.Value)}px");
                GuiHelper.SetLeft(DomNode, $"{ScreenObjectFactory.ToHtmlString(AttrPositionLeft.Value)}px");
            }

            // Size is applied only when the height has a value and the width is non-null;
            // otherwise both nodes keep their template size.
            if (AttrSizeHeight.HasValue && AttrSizeWidth != null)
            {
                GuiHelper.SetSize(DomNode, AttrSizeWidth.Value, AttrSizeHeight.Value);
            }

            if (Object.Background != null)
            {
                GuiHelper.SetBackgroundColor(XComponent, Object.Background);
            }

            if (Object.Font != null)
            {
                GuiHelper.SetTextDecoration(XComponent, Object.Font.Font);
                GuiHelper.SetColor(XComponent, Object.Font.FontColor);
                GuiHelper.SetFontStyle(XComponent, Object.Font.Font);
                GuiHelper.SetFontWeight(XComponent, Object.Font.Font);
                GuiHelper.SetFontSize(XComponent, Object.Font.Font);
                GuiHelper.SetFontFamily(XComponent, Object.Font.Font);
            }
            if (AttrSizeHeight.HasValue && AttrSizeWidth != null)
            {
                GuiHelper.SetSize(XComponent, AttrSizeWidth.Value, AttrSizeHeight.Value);
            }
            // The inner element is made to take mouse events so the clickable object reacts to
            // clicks on its drawn area.
            GuiHelper.SetStyle(XComponent, "pointer-events", "visible");
        }

        /// <summary>
        /// Takes the first element with id _xComponent as XComponent. Setting IsEmpty to false
        /// makes System.Xml write it with an explicit end tag rather than as a self-closing
        /// element.
        /// </summary>
        protected override void HookDom(XmlElement domNode)
        {
            var xmlElements = ScreenObjectFactory.QuerySelectorAll(DomNode, "#_xComponent");
            XComponent = (XmlElement)xmlElements[0];
            XComponent.IsEmpty = false;
        }
    }
}
