/*
 * Places a custom widget by using the template's root node directly as XComponent. It moves that
 * node into place just before the base rendering runs.
 */
using System.Xml;
using ElleLix.ViewEngine;

namespace ScreenDataContracts.SvgGenerator.Library
{
    internal class CustomWidget : Base<ObjectBase>
    {
        protected override string TemplateId => "viewer_object_libraries_CustomWidget";
        protected override bool Clickable => true;

        protected override void HookDom(XmlElement domNode)
        {
            XComponent = domNode;
            XComponent.IsEmpty = false;
        }

        /// <summary>
        /// Left empty, so none of the initializer styling used by the other controls applies here.
        /// </summary>
        protected override void BuildRenderingInitializer()
        {
        }

        protected override void BuildRendering()
        {
            // Position is set only when both left and top are present; if either is null, the
            // widget keeps its template placement.
            if (AttrPositionLeft != null && AttrPositionTop != null)
            {
                SvgHelper.SetPosition(XComponent, "absolute");
                SvgHelper.SetLeft(XComponent, $"{ScreenObjectFactory.ToHtmlString(AttrPositionLeft.Value)}px");
                SvgHelper.SetTop(XComponent, $"{ScreenObjectFactory.ToHtmlString(AttrPositionTop.Value)}px");
            }

            base.BuildRendering();
        }
    }
}
