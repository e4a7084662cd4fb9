/*
 * Renders an edit box that has two input parts in its template, a text area and a text field.
 * HookDom captures both parts, and the initializer then positions the outer node and applies font
 * and width to each part. Later width and height updates come through SetWidthAttr and
 * SetHeightAttr. These resize the text area with an adjustment that depends on the Password flag,
 * and then hand the unadjusted value to the base.
 */
using System;
using System.Xml;
using ElleLix.ViewEngine;

namespace ScreenDataContracts.SvgGenerator.Library
{
    /// <summary>
    /// EllelixEditBox
    /// </summary>
    internal class EditBox : Base<ElleLixEditBoxType>
    {
        protected override string TemplateId => "viewer_object_action_EditBox";
        protected override ComponentTypes ComponentType => ComponentTypes.Regular;
        protected override bool Clickable => true;

        private XmlElement txtAreaField;
        private XmlElement txtField;

        protected override void BuildRenderingInitializer()
        {
            if (Object.Position != null)
            {
                GuiHelper.SetPosition(DomNode, "absolute");
                GuiHelper.SetTop(DomNode, $"{ScreenObjectFactory.ToHtmlString(AttrPositionTop.Value)}px");
                GuiHelper.SetLeft(DomNode, $"{ScreenObjectFactory.ToHtmlString(AttrPositionLeft.Value)}px");
            }
            GuiHelper.SetResize(txtAreaField, "none");
            GuiHelper.SetOverflow(txtAreaField, "visible");
            GuiHelper.SetOverflowX(txtAreaField, "hidden");
            GuiHelper.SetWhiteSpace(txtAreaField, "normal");
            GuiHelper.SetStyle(txtAreaField , "pointer-events", "visible");

            // Font styling, the width and the background colour are applied to the text area only
            // when a Font is set. The width line reads AttrSizeWidth.Value, so it expects a width
            // whenever a Font is present.
            if (Object.Font != null)
            {
                GuiHelper.SetTextDecoration(txtAreaField, Object.Font.Font);
                GuiHelper.SetColor(txtAreaField, Object.Font.FontColor);
                GuiHelper.SetFontStyle(txtAreaField, Object.Font.Font);
                GuiHelper.SetFontWeight(txtAreaField, Object.Font.Font);
                GuiHelper.SetFontSize(txtAreaField, Object.Font.Font);
                GuiHelper.SetFontFamily(txtAreaField, Object.Font.Font);
                GuiHelper.SetWidth(txtAreaField, $"{ScreenObjectFactory.ToHtmlString(AttrSizeWidth.Value)}px");
                GuiHelper.SetBackgroundColor(txtAreaField, Object.Background);
            }

            if (Object.Font != null)
            {
                GuiHelper.SetTextDecoration(txtField, Object.Font.Font);
                GuiHelper.SetColor(txtField, Object.Font.FontColor);
                GuiHelper.SetFontStyle(txtField, Object.Font.Font);
                GuiHelper.SetFontWeight(txtField, Object.Font.Font);
                GuiHelper.SetFontSize(txtField, Object.Font.Font);
                GuiHelper.SetFontFamily(txtField, Object.Font.Font);
                GuiHelper.SetWidth(txtField, $"{ScreenObjectFactory.ToHtmlString(AttrSizeWidth.Value)}px");
            }
        }

        protected override void HookDom(XmlElement domNode)
        {
            // Index 0 is taken as the text area and index 1 as the text field, matching the order
            // of the selectors.
            var xmlElements = ScreenObjectFactory.QuerySelectorAll(DomNode, "#_txtAreaField", "#_txtField");
            txtAreaField = (XmlElement)xmlElements[0];
            txtField = (XmlElement)xmlElements[1];

            txtAreaField.IsEmpty = false;
            txtField.IsEmpty = false;
        }

        protected override void SetWidthAttr(double width)
        {
            // A password box sets the text area to the full width. Otherwise 6px is taken off, so
            // a width of 200 gives 194px. The base then receives the original 200.
            if (Object.Password)
            {
                GuiHelper.SetWidth(txtAreaField, $"{ScreenObjectFactory.ToHtmlString(width)}px");
            }else
            {
                GuiHelper.SetWidth(txtAreaField, $"{ScreenObjectFactory.ToHtmlString(width - 6)}px");
            }
            base.SetWidthAttr(width);
        }

        protected override void SetHeightAttr(double height)
        {
            // A password box adds 2px to the height and any other box takes 5px off, so a height
            // of 30 gives 32px or 25px. The base still receives 30.
            if (Object.Password)
            {
                GuiHelper.SetHeight(txtAreaField, $"{ScreenObjectFactory.ToHtmlString(height + 2)}px");
            }
            else
            {
                GuiHelper.SetHeight(txtAreaField, $"{ScreenObjectFactory.ToHtmlString(height - 5)}px");
            }
            base.SetHeightAttr(height);
        }
    }
}
