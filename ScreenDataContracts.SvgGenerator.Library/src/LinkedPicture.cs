/*
 * Renders a linked picture as a canvas-type component. The root node gets width and height
 * attributes when both sizes are known, and absolute top and left when Position is set. HookDom
 * uses the given node itself as XComponent and marks the root as non-empty, so it is written with
 * separate start and end tags.
 */
using System;

namespace ScreenDataContracts.SvgGenerator.Library
{
    class LinkedPicture: Base<LinkedPictureType>
    {
        protected override string TemplateId { get { return "viewer_object_libraries_LinkedPicture"; } }

        protected override ComponentTypes ComponentType { get { return ComponentTypes.Canvas; } }

        protected override void BuildRenderingInitializer()
        {
            // Size attributes are written only when both width and height are known, never just
            // one of them.
            if (AttrSizeWidth != null && AttrSizeHeight != null)
            {
                GuiHelper.SetAttribute(
                    DomNode,
                    "width",
                    ScreenObjectFactory.ToHtmlString(AttrSizeWidth.Value) + "px");
                GuiHelper.SetAttribute(
                    DomNode,
                    "height",
                    ScreenObjectFactory.ToHtmlString(AttrSizeHeight.Value) + "px");
            }

            // Only Position is null-checked here, but AttrPositionTop and AttrPositionLeft are
            // read with .Value.
            if (Object.Position != null)
            {
                GuiHelper.SetPosition(this.DomNode, "absolute");
                GuiHelper.SetTop(
                    DomNode,
                    ScreenObjectFactory.ToHtmlString(AttrPositionTop.Value) + "px");
                GuiHelper.SetLeft(
                    DomNode,
                    ScreenObjectFactory.ToHtmlString(AttrPositionLeft.Value) + "px");
            }
        }

        protected override void HookDom(System.Xml.XmlElement domNode)
        {
            // With XmlElement.IsEmpty set to false, the node is serialised as a start and end tag
            // instead of a self-closing element.
            DomNode.IsEmpty = false;
            XComponent = domNode;
        }

        protected override void BuildRendering()
        {
            base.BuildRendering();
        }
    }
}
