/*
 * Carries a settable, untyped parent item for a navigation action context.
 */
namespace ElleLix.Client.CommonTypes
{
  public interface INavigationActionContext
  {
    object ParentItem { get; set; }
  }
}
