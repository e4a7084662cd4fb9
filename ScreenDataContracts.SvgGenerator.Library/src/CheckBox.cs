/*
 * Renders a check box that can instead look like a push button when the object's PushLike flag is
 * set. The template carries both forms. HookDom finds six elements by id, and
 * BuildRenderingInitializer styles the check box label and the button component alike. Startup
 * then removes whichever form is not used and adds the matching focus class. Removal relies on the
 * element fields set in HookDom, so HookDom must run before Startup.
 */
using System.Xml;

namespace ScreenDataContracts.SvgGenerator.Library
{
    internal class CheckBox : Base<CheckBoxType>
    {
        #region Abstract Implement
        protected override string TemplateId => @"viewer_object_action_CheckBox";
        protected override ComponentTypes ComponentType => ComponentTypes.Regular;
        protected override bool Clickable => true;
        #endregion

        #region Method Override
        protected override void HookDom(XmlElement domNode)
        {
            // The assignments below read the results by index, so they follow this selector order
            // exactly.
            var components = ScreenObjectFactory.QuerySelectorAll(domNode,
                @"#_xComponent",
                @"#_xLabelCell",
                @"#_xLabel",
                @"#_xButtonComponent",
                @"#_xDiv",
                @"#_xSpan");
            XComponent = components[0];
            xmlLabelCell = components[1];
            xmlLabel = components[2];
            xmlButtonComponent = components[3];
            xmlDiv = components[4];
            xmlSpan = components[5];

            // IsEmpty false keeps these elements as open and close tag pairs when serialized,
            // instead of self-closing tags.
            XComponent.IsEmpty = false;
            xmlLabel.IsEmpty = false;
            xmlDiv.IsEmpty = false;
            xmlSpan.IsEmpty = false;
        }
        protected override void BuildRenderingInitializer()
        {
            GuiHelper.SetPosition(DomNode, @"absolute");

            if (Object.Position != null)
            {
                GuiHelper.SetTop(DomNode, $"{ScreenObjectFactory.ToHtmlString(AttrPositionTop.Value)}px");
                GuiHelper.SetLeft(DomNode, $"{ScreenObjectFactory.ToHtmlString(AttrPositionLeft.Value)}px");
            }
            // Content outside the object's box is clipped on the outer node.
            GuiHelper.SetOverflow(DomNode, @"hidden");

            if (AttrSizeHeight != null)
            {
                GuiHelper.SetHeight(xmlLabelCell, $"{ScreenObjectFactory.ToHtmlString(AttrSizeHeight.Value)}px");
            }
            if (Object.Font != null)
            {
                GuiHelper.SetTextDecoration(xmlLabel, Object.Font.Font);
                GuiHelper.SetFontFamily(xmlLabel, Object.Font.Font);
                GuiHelper.SetFontSize(xmlLabel, Object.Font.Font);
                // The font color is applied as a stroke, not as a CSS color.
                GuiHelper.SetStroke(xmlLabel, SvgHelper.GetColorString(Object.Font.FontColor));
                GuiHelper.SetFontStyle(xmlLabel, Object.Font.Font);
                GuiHelper.SetFontWeight(xmlLabel, Object.Font.Font);
            }
            // The button component is styled even for a plain check box, because it is only
            // removed later in Startup.
            GuiHelper.SetPosition(xmlButtonComponent, @"absolute");
            if (Object.Font != null)
            {
                GuiHelper.SetTextDecoration(xmlButtonComponent, Object.Font.Font);
                GuiHelper.SetFontFamily(xmlButtonComponent, Object.Font.Font);
                GuiHelper.SetFontSize(xmlButtonComponent, Object.Font.Font);
                GuiHelper.SetStroke(xmlButtonComponent, SvgHelper.GetColorString(Object.Font.FontColor));
                GuiHelper.SetFontStyle(xmlButtonComponent, Object.Font.Font);
                GuiHelper.SetFontWeight(xmlButtonComponent, Object.Font.Font);
            }
            // Width and height are set together, and only when both are known.
            if (AttrSizeWidth != null && AttrSizeHeight != null)
            {
                GuiHelper.SetWidth(xmlButtonComponent, $"{ScreenObjectFactory.ToHtmlString(AttrSizeWidth.Value)}px");
                GuiHelper.SetHeight(xmlButtonComponent, $"{ScreenObjectFactory.ToHtmlString(AttrSizeHeight.Value)}px");
            }
            GuiHelper.SetOverflow(xmlButtonComponent, "hidden");
            GuiHelper.SetStyle(xmlButtonComponent, @"padding", @"3px");
            GuiHelper.SetStyle(xmlButtonComponent, @"white-space", @"normal");

            GuiHelper.SetPosition(xmlDiv, @"absolute");
            if (Object.Position != null)
            {
                GuiHelper.SetTop(xmlDiv, @"0px");
                GuiHelper.SetLeft(xmlDiv, @"0px");
            }
            GuiHelper.SetStyle(xmlDiv, @"box-sizing", @"border-box");
            GuiHelper.SetStyle(xmlDiv, @"display", @"block");

            if (Object.Font != null)
            {
                GuiHelper.SetTextDecoration(xmlSpan, Object.Font.Font);
            }

            GuiHelper.SetStyle(xmlDiv, @"cursor", @"default");
        }

        protected override void Startup()
        {
            // Base startup runs before any element is removed or any class is added.
            base.Startup();

            SetLetterSpacing(xmlLabel, @"0.5");

            // Drops the unused form first, so only the kept elements remain when the focus class
            // is added.
            HiddenCheckRadio();
            if (Object.PushLike)
            {
                GuiHelper.AddClass(DomNode, @"object-action-pushButton-focus");
            }
            else
            {
                // The label cell is shown as a table cell only when Disable is null or empty and
                // EnableFocus is set.
                if (string.IsNullOrEmpty(Object.Disable) && Object.EnableFocus)
                {
                    GuiHelper.SetStyle(xmlLabelCell, @"display", @"table-cell");
                }

                GuiHelper.AddClass(DomNode, @"object-action-checkBox-focus");
            }
        }
        #endregion
        #region Private Method
        /// <summary>
        /// Push-like objects lose the check component and the label cell; all others lose the
        /// button component. XmlNode.RemoveChild throws when the node is not a child of DomNode, so
        /// these elements must sit directly under DomNode and this method must run only once.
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
        #endregion

        #region Private Property
        private XmlElement xmlLabelCell;
        private XmlElement xmlLabel;
        private XmlElement xmlButtonComponent;
        private XmlElement xmlDiv;
        private XmlElement xmlSpan;
        #endregion
    }
}
