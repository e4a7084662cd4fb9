/*
 * Renders a status element as a linked picture with its own template.
 */
namespace ScreenDataContracts.SvgGenerator.Library
{
    // ReSharper disable once IdentifierTypo
    internal class StatusElement : LinkedPicture
    {
        protected override string TemplateId => "viewer_object_shape_StatusElement";
    }
}
