/*
 * Gives access to a layout designer control host and its viewport, both as untyped objects.
 */
namespace ElleLix.Client.CommonTypes
{
  public interface ILayoutDesignerControlHost
  {
    object DesignerControlHost { get; }
    object DesignerViewport { get; }
  }
}
