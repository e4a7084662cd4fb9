/*
 * Renders a radio button from a template with six named parts, which HookDom finds by id.
 * BuildRenderingInitializer styles them. The root is absolute with hidden overflow, the label and
 * the push-button part take the font, the button part is sized and padded, and the inner div is
 * pinned at 0,0. Startup then detaches the parts this mode does not use. A push-like button keeps
 * the button component and drops the input and label cell; otherwise the button component is
 * dropped. Styles set on the removed parts leave the tree with them.
 */
using System;
using System.Xml;

namespace ScreenDataContracts.SvgGenerator.Library
{
    class RadioButton: Base<RadioButtonType>
    {
        private XmlElement xmlLabelCell;

        private XmlElement xmlLabel;

        private XmlElement xmlButtonComponent;

        private XmlElement xmlDiv;

        private XmlElement xmlSpan;

        protected override string TemplateId { get { return "viewer_object_action_RadioButton"; } }

        protected override ComponentTypes ComponentType
        {
            get { return ComponentTypes.Regular; }
        }

        protected override bool Clickable
        {
            get { return true; }
        }

        protected override void HookDom(XmlElement domNode)
        {
            // The order of these selectors matches the indexes 0 to 5 read below, so the two must
            // change together.
            var elementsWithId = ScreenObjectFactory.QuerySelectorAll(
                domNode,
                "#_xComponent", "#_xLabelCell", "#_xLabel",
                "#_xButtonComponent", "#_xDiv", "#_xSpan");

            XComponent = elementsWithId[0];
            xmlLabelCell = elementsWithId[1];
            xmlLabel = elementsWithId[2];
            xmlButtonComponent = elementsWithId[3];
            xmlDiv = elementsWithId[4];
            xmlSpan = elementsWithId[5];
            // These four are written with explicit end tags. The label cell and the button
            // component keep whatever IsEmpty value they already have.
            XComponent.IsEmpty = false;
            xmlLabel.IsEmpty = false;
            xmlDiv.IsEmpty = false;
            xmlSpan.IsEmpty = false;
        }

        protected override void BuildRenderingInitializer()
        {
            // Always absolute, but top and left are set only when Position exists.
            GuiHelper.SetPosition(this.DomNode, "absolute");
            if (Object.Position != null)
            {
                GuiHelper.SetTop(this.DomNode, ScreenObjectFactory.ToHtmlString(AttrPositionTop.Value) + "px");
                GuiHelper.SetLeft(this.DomNode, ScreenObjectFactory.ToHtmlString(AttrPositionLeft.Value) + "px");
            }

            GuiHelper.SetOverflow(this.DomNode, "hidden");

            if (AttrSizeHeight != null)
            {
                GuiHelper.SetHeight(this.xmlLabelCell, ScreenObjectFactory.ToHtmlString(AttrSizeHeight.Value) + "px");
            }

            if (Object.Font != null)
            {
                GuiHelper.SetTextDecoration(xmlLabel, Object.Font.Font);
                GuiHelper.SetFontFamily(xmlLabel, Object.Font.Font);
                GuiHelper.SetFontSize(xmlLabel, Object.Font.Font);
                // The font colour is applied as a stroke, not a fill.
                GuiHelper.SetStroke(xmlLabel, SvgHelper.GetColorString(Object.Font.FontColor));
                GuiHelper.SetFontStyle(xmlLabel, Object.Font.Font);
                GuiHelper.SetFontWeight(xmlLabel, Object.Font.Font);
            }

            GuiHelper.SetPosition(this.xmlButtonComponent, "absolute");

            if (Object.Font != null)
            {
                GuiHelper.SetTextDecoration(xmlButtonComponent, Object.Font.Font);
                GuiHelper.SetFontFamily(xmlButtonComponent, Object.Font.Font);
                GuiHelper.SetFontSize(xmlButtonComponent, Object.Font.Font);
                GuiHelper.SetStroke(xmlButtonComponent, SvgHelper.GetColorString(Object.Font.FontColor));
                GuiHelper.SetFontStyle(xmlButtonComponent, Object.Font.Font);
                GuiHelper.SetFontWeight(xmlButtonComponent, Object.Font.Font);
            }

            if (AttrSizeWidth != null && AttrSizeHeight != null)
            {
                // The button part is sized only when both dimensions are known.
                GuiHelper.SetWidth(xmlButtonComponent, ScreenObjectFactory.ToHtmlString(AttrSizeWidth.Value) + "px");
                GuiHelper.SetHeight(xmlButtonComponent, ScreenObjectFactory.ToHtmlString(AttrSizeHeight.Value) + "px");
            }

            GuiHelper.SetOverflow(this.xmlButtonComponent, "hidden");
            GuiHelper.SetStyle(xmlButtonComponent, "padding", "3px");
            GuiHelper.SetStyle(xmlButtonComponent, "white-space", "normal");

            GuiHelper.SetPosition(this.xmlDiv, "absolute");
            if (Object.Position != null)
            {
                // The div is pinned to the top-left corner of the root, and only when Position
                // exists.
                GuiHelper.SetTop(this.xmlDiv, "0px");
                GuiHelper.SetLeft(this.xmlDiv, "0px");
            }

            GuiHelper.SetStyle(this.xmlDiv, "box-sizing", "border-box");
            GuiHelper.SetStyle(this.xmlDiv, "display", "block");

            if (Object.Font != null)
            {
                GuiHelper.SetTextDecoration(xmlSpan, Object.Font.Font);
            }

            GuiHelper.SetStyle(this.xmlDiv, "cursor", "default");
        }

        protected override void Startup()
        {
            // The base startup runs first, and then the unused parts are removed.
            base.Startup();

            GuiHelper.SetTextAlign(this.DomNode, AlignHorizontalType.Left);
            HiddenCheckRadio();
            if (Object.PushLike)
            {
                GuiHelper.AddClass(DomNode, "object-action-pushButton-focus");
            }
            else
            {
                SetLetterSpacing(xmlLabel, "0.533"); // 8/15 (char gap width / font width)
                // The label cell is shown as a table cell only for an enabled button, meaning
                // Disable is null or empty, that also has EnableFocus.
                if (string.IsNullOrEmpty(Object.Disable) && Object.EnableFocus)
                {
                    GuiHelper.SetStyle(xmlLabelCell, "display", "table-cell");
                }
                GuiHelper.AddClass(DomNode, "object-action-checkBox-focus");
            }
        }

        /// <summary>
        /// XmlNode.RemoveChild throws ArgumentException for a node that is not a direct child of
        /// DomNode, so a second call would throw once these parts are already detached.
        /// </summary>
        private void HiddenCheckRadio()
        {
            if (Object.PushLike)
            {
                DomNode.RemoveChild(XComponent);
                DomNode.RemoveChild(xmlLabelCell);
            }
            else
            {
                DomNode.RemoveChild(xmlButtonComponent);
            }
        }
    }
}
