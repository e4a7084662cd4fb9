/*
 * Renders a drop-down combo box from three template parts: an input, a select and a text div.
 * HookDom must run first, because it fills the three private fields that BuildRenderingInitializer
 * styles. The outer DomNode itself becomes XComponent. Position and size go on the outer node, and
 * background and font go on both the input and the select. The div is then pulled up over that row
 * so its text sits on top of it.
 */
using System;
using System.Xml;
using ElleLix.ViewEngine;

namespace ScreenDataContracts.SvgGenerator.Library
{
    internal class ComboBoxDropDown : Base<ComboBoxType>
    {
        protected override string TemplateId => "viewer_object_action_ComboBoxDropDown";

        /// <summary>
        /// The input, select and div parts captured by HookDom; they stay null until it runs.
        /// </summary>
        private XmlElement xmlInput;
        private XmlElement xmlSelect;
        private XmlElement xmlDiv;

        protected override void BuildRenderingInitializer()
        {
            if (Object.Position != null)
            {
                GuiHelper.SetPosition(DomNode, "absolute");
                GuiHelper.SetTop(DomNode, $"{ScreenObjectFactory.ToHtmlString(AttrPositionTop.Value)}px");
                GuiHelper.SetLeft(DomNode, $"{ScreenObjectFactory.ToHtmlString(AttrPositionLeft.Value)}px");
            }

            if (AttrSizeHeight.HasValue && AttrSizeWidth != null)
            {
                GuiHelper.SetSize(DomNode, AttrSizeWidth.Value, AttrSizeHeight.Value);
            }

            if (Object.Background != null)
            {
                GuiHelper.SetBackgroundColor(xmlInput, Object.Background);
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
            // Only the select gets an explicit size here; the input's width is left to its
            // template.
            if (AttrSizeHeight.HasValue && AttrSizeWidth != null)
            {
                GuiHelper.SetSize(xmlSelect, AttrSizeWidth.Value, AttrSizeHeight.Value);
            }

            GuiHelper.SetOverflow(xmlSelect, "auto");

            GuiHelper.SetPosition(xmlDiv, "relative");
            GuiHelper.SetFloat(xmlDiv, "left");
            GuiHelper.SetBackgroundImage(xmlDiv, "transparent");
            GuiHelper.SetTextAlign(xmlDiv, AlignHorizontalType.Left);
            // A negative top margin equal to the height lifts the div back up over the row it
            // follows, and a line-height equal to the height centres one line of text vertically.
            // For example, height 24 gives height 24px, margin-top -24px and line-height 24px.
            if (AttrSizeHeight.HasValue && AttrSizeWidth != null)
            {
                GuiHelper.SetHeight(xmlDiv, $"{ScreenObjectFactory.ToHtmlString(AttrSizeHeight.Value)}px");
                GuiHelper.SetStyle(xmlDiv, "margin-top", $"-{ScreenObjectFactory.ToHtmlString(AttrSizeHeight.Value)}px");
                GuiHelper.SetLineHeight(xmlDiv, $"{ScreenObjectFactory.ToHtmlString(AttrSizeHeight.Value)}px");
            }
            // The div takes the font shape but not the font colour or text decoration that the
            // input and select receive.
            if (Object.Font != null)
            {
                GuiHelper.SetFontStyle(xmlDiv, Object.Font.Font);
                GuiHelper.SetFontWeight(xmlDiv, Object.Font.Font);
                GuiHelper.SetFontSize(xmlDiv, Object.Font.Font);
                GuiHelper.SetFontFamily(xmlDiv, Object.Font.Font);
            }
            GuiHelper.SetStyle(xmlDiv, "margin-left", "2px");

            // XComponent is the outer DomNode here, so the whole widget takes pointer events.
            GuiHelper.SetStyle(XComponent, "pointer-events", "visible");
        }

        protected override void HookDom(XmlElement domNode)
        {
            // The three indexes below assume the matches come back in the same order as the
            // selectors: input, then select, then div.
            var xmlElements = ScreenObjectFactory.QuerySelectorAll(DomNode, "#_xInput", "#_xSelect", "#_xDiv");
            XComponent = DomNode;
            xmlInput = (XmlElement)xmlElements[0];
            xmlSelect = (XmlElement)xmlElements[1];
            xmlDiv = (XmlElement)xmlElements[2];

            xmlInput.IsEmpty = false;
            xmlSelect.IsEmpty = false;
            xmlDiv.IsEmpty = false;
        }
    }
}
