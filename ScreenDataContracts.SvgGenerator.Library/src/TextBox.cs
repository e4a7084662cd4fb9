/*
 * Renders a text-box action object. After the template lookup it keeps the text-area and
 * text-field elements, sets no attributes of its own, and leaves rendering to the base.
 */
using System.Xml;

namespace ScreenDataContracts.SvgGenerator.Library
{
    // ReSharper disable once IdentifierTypo
    internal class TextBox : Base<TextBoxType>
    {

        protected override string TemplateId => "viewer_object_action_TextBox";
        protected override ComponentTypes ComponentType => ComponentTypes.Regular;

        private XmlElement txtAreaField;

        private XmlElement txtField;

        protected override void HookDom(XmlElement domNode)
        {
            var res = ScreenObjectFactory.QuerySelectorAll(
                domNode, "#_txtAreaField", "#_txtField");
            this.txtAreaField = res[0];
            this.txtField = res[1];
        }

        /// <summary>
        /// Empty on purpose, so no attributes are written here before base rendering.
        /// </summary>
        protected override void BuildRenderingInitializer() { }

        protected override void BuildRendering()
        {
            base.BuildRendering();
        }
    }
}
