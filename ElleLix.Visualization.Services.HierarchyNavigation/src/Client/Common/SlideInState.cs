/*
 * Whether a slide-in pane is shown; a new SlideInWindow starts Hidden.
 */
namespace ElleLix.Visualization.Client.Common
{
    public enum SlideInState
    {
        Hidden,
        Visible
    }
}
