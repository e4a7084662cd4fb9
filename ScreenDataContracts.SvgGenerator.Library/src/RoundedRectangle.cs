/*
 * Renders a rounded-rectangle shape from a template. HookDom finds the group and component
 * elements, and the initializer copies the corner radii onto the component. Startup applies the
 * background color. When a border exists, Inflate grows the outer node so the stroke fits, using
 * the values that ParseInflate fills in first.
 */
using ScreenDataContracts.SvgGenerator.Library;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace ScreenDataContracts.SvgGenerator.Library
{
    // ReSharper disable once IdentifierTypo
    internal class RoundedRectangle : Base<RoundedRectangleType>
    {
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        private XmlElement xmlGroup;

        protected override string TemplateId => "viewer_object_shape_RoundedRectangle";

        protected override void BuildRenderingInitializer()
        {
            // Without Roundness, rx and ry are not written, so the corners stay as the template
            // leaves them.
            if (Object.Roundness != null)
            {
                GuiHelper.SetAttribute(XComponent, "rx", Object.Roundness.X.ToString());
                GuiHelper.SetAttribute(XComponent, "ry", Object.Roundness.Y.ToString());
            }
        }

        protected override void HookDom(XmlElement domNode)
        {
            // Results come back in selector order: index 0 is the group and index 1 is the
            // component.
            var res = ScreenObjectFactory.QuerySelectorAll(
                domNode, "#_xGroup", "#_xComponent");
            xmlGroup = res[0];
            XComponent = res[1];
        }

        protected override void Startup()
        {
            base.Startup();
            this.SetColor(Object.Background);
        }

        protected override void Inflate()
        {
            // With no border there is no stroke to make room for, so the node keeps its plain
            // position and size.
            if (Object.Border == null)
                return;

            this.ParseInflate();

            GuiHelper.SetTop(DomNode, this.InflateTop.Value.ToHtmlString() + "px");
            GuiHelper.SetLeft(DomNode, this.InflateLeft.Value.ToHtmlString() + "px");
            SetMatrixOrigin(InflateLeft, InflateTop);

            // Math.Abs keeps the size non-negative even when the edges are reversed; left 8 and
            // right 52 give 44px.
            var width = Math.Abs(this.InflateRight.Value - this.InflateLeft.Value).ToHtmlString() + "px";
            var height = Math.Abs(this.InflateBottom.Value - this.InflateTop.Value).ToHtmlString() + "px";
            GuiHelper.SetWidth(DomNode, width);
            GuiHelper.SetHeight(DomNode, height);
            GuiHelper.SetAttribute(XComponent, "width", this.AttrSizeWidth.Value.ToHtmlString() + "px");
            GuiHelper.SetAttribute(XComponent, "height", this.AttrSizeHeight.Value.ToHtmlString() + "px");
            // The component is offset by the inflate amount, so it stays where the unshifted box
            // was inside the grown node.
            GuiHelper.SetAttribute(XComponent, "x", this.InflateFactor.Value.ToHtmlString() + "px");
            GuiHelper.SetAttribute(XComponent, "y", this.InflateFactor.Value.ToHtmlString() + "px");
        }
    }
}
