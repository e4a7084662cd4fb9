/*
 * Renders a clickable list box. The root node is positioned and sized, and the inner "_xComponent"
 * element gets the multiple attribute, the background, the font and the scrolling styles. HookDom
 * must run before BuildRenderingInitializer, because every styling call on XComponent depends on
 * it having been found.
 */
using System.Xml;

namespace ScreenDataContracts.SvgGenerator.Library
{
    class ListBox: Base<ElleLixListBoxType>
    {
        protected override string TemplateId
        {
            get { return "viewer_object_action_ListBox"; }
        }

        protected override ComponentTypes ComponentType
        {
            get { return ComponentTypes.Regular; }
        }

        protected override bool Clickable
        {
            get { return true; }
        }

        protected override void BuildRenderingInitializer()
        {
            // Set existing attributes
            if (Object.Position != null)
            {
                GuiHelper.SetPosition(this.DomNode, "absolute");

                // Re-set top position
                GuiHelper.SetTop(this.DomNode,
                    ScreenObjectFactory.ToHtmlString(AttrPositionTop.Value) + "px");

                // Re-set left position
                GuiHelper.SetLeft(this.DomNode,
                    ScreenObjectFactory.ToHtmlString(AttrPositionLeft.Value) + "px");
            }

            // SetSize takes the raw numbers, unlike the px strings used for top and left.
            if (AttrSizeHeight != null && AttrSizeWidth != null)
            {
                GuiHelper.SetSize(this.DomNode, AttrSizeWidth.Value, AttrSizeHeight.Value);
            }
            // Set on every list box, whatever the object's data says.
            GuiHelper.SetAttribute(this.XComponent, "multiple", "multiple");

            if (Object.Background != null)
            {
                GuiHelper.SetBackgroundColor(this.XComponent, Object.Background);
            }

            // The inner width, height and overflow:auto sit inside this font check. A list box
            // with no Font therefore leaves XComponent unsized and without auto overflow.
            if (Object.Font != null)
            {
                GuiHelper.SetTextDecoration(this.XComponent, Object.Font.Font);
                GuiHelper.SetColor(this.XComponent, Object.Font.FontColor);
                GuiHelper.SetFontStyle(this.XComponent, Object.Font.Font);
                GuiHelper.SetFontWeight(this.XComponent, Object.Font.Font);
                GuiHelper.SetFontSize(this.XComponent, Object.Font.Font);
                GuiHelper.SetFontFamily(this.XComponent, Object.Font.Font);
                // Each size value is applied only when it is known.
                if (AttrSizeWidth != null)
                    GuiHelper.SetWidth(this.XComponent, ScreenObjectFactory.ToHtmlString(AttrSizeWidth.Value) + "px");
                if (AttrSizeHeight != null)
                    GuiHelper.SetHeight(this.XComponent, ScreenObjectFactory.ToHtmlString(AttrSizeHeight.Value) + "px");
                GuiHelper.SetOverflow(this.XComponent, "auto");
            }

            // These two settings are applied whether or not Font or Background are present.
            GuiHelper.SetStyle(this.XComponent, "pointer-events", "visible");
            GuiHelper.SetAttribute(this.XComponent, "scrollamount", "5");
        }

        protected override void HookDom(XmlElement domNode)
        {
            // Searches under the DomNode property and keeps the first "_xComponent" match. IsEmpty
            // = false makes it serialise with an explicit end tag.
            var elementsWithId = ScreenObjectFactory.QuerySelectorAll(DomNode, "#_xComponent");
            XComponent = elementsWithId[0];
            XComponent.IsEmpty = false;
        }
    }
}
