/*
 * Renders a simple combo box as an input stacked above an always-open list. HookDom first captures
 * the input and select parts and uses the outer DomNode as XComponent. BuildRenderingInitializer
 * then positions the outer node and gives both parts the object's width. The select gets the
 * background, and both parts get the font.
 */
using System;
using System.Xml;
using ElleLix.ViewEngine;

namespace ScreenDataContracts.SvgGenerator.Library
{
    internal class ComboBoxSimple : Base<ComboBoxType>
    {
        protected override string TemplateId => "viewer_object_action_ComboBoxSimple";

        private XmlElement xmlInput;
        private XmlElement xmlSelect;

        protected override void BuildRenderingInitializer()
        {
            if (Object.Position != null)
            {
                GuiHelper.SetPosition(DomNode, "absolute");
                GuiHelper.SetTop(DomNode, $"{ScreenObjectFactory.ToHtmlString(AttrPositionTop.Value)}px");
                GuiHelper.SetLeft(DomNode, $"{ScreenObjectFactory.ToHtmlString(AttrPositionLeft.Value)}px");
            }

            // Both inner parts take the full object width in pixels, so they line up with the
            // outer node's edges.
            if (AttrSizeHeight.HasValue && AttrSizeWidth != null)
            {
                GuiHelper.SetSize(DomNode, AttrSizeWidth.Value, AttrSizeHeight.Value);
                GuiHelper.SetWidth(xmlInput, $"{ScreenObjectFactory.ToHtmlString(AttrSizeWidth.Value)}px");
                GuiHelper.SetWidth(xmlSelect, $"{ScreenObjectFactory.ToHtmlString(AttrSizeWidth.Value)}px");
            }

            // The HTML "multiple" attribute makes the select render as an open list box rather
            // than a collapsed drop-down.
            GuiHelper.SetAttribute(xmlSelect, "multiple", "multiple");
            if (Object.Background != null)
            {
                GuiHelper.SetBackgroundColor(xmlSelect, Object.Background);
            }

            if (Object.Font != null)
            {
                GuiHelper.SetTextDecoration(xmlInput, Object.Font.Font);
                GuiHelper.SetColor(xmlInput, Object.Font.FontColor);
                GuiHelper.SetFontStyle(xmlInput, Object.Font.Font);
                GuiHelper.SetFontWeight(xmlInput, Object.Font.Font);
                GuiHelper.SetFontSize(xmlInput, Object.Font.Font);
                GuiHelper.SetFontFamily(xmlInput, Object.Font.Font);
                GuiHelper.SetTextDecoration(xmlSelect, Object.Font.Font);
                GuiHelper.SetColor(xmlSelect, Object.Font.FontColor);
                GuiHelper.SetFontStyle(xmlSelect, Object.Font.Font);
                GuiHelper.SetFontWeight(xmlSelect, Object.Font.Font);
                GuiHelper.SetFontSize(xmlSelect, Object.Font.Font);
                GuiHelper.SetFontFamily(xmlSelect, Object.Font.Font);
            }

            GuiHelper.SetOverflow(xmlSelect, "auto");
            
            // XComponent is the outer DomNode, so the whole control takes pointer events.
            GuiHelper.SetStyle(XComponent, "pointer-events", "visible");
        }

        protected override void HookDom(XmlElement domNode)
        {
            // Index 0 is taken as the input and index 1 as the select, matching the order of the
            // selectors.
            var xmlElements = ScreenObjectFactory.QuerySelectorAll(DomNode, "#_xInput", "#_xSelect");
            XComponent = DomNode;
            xmlInput = (XmlElement)xmlElements[0];
            xmlSelect = (XmlElement)xmlElements[1];

            xmlInput.IsEmpty = false;
            xmlSelect.IsEmpty = false;
        }
    }
}
