/*
 * Declares named choices for viewport alignment and for zoom behaviour.
 */
namespace MobileAccessConfiguration
{
    public enum ViewPortAlign
    {
        TOP_LEFT, TOP_CENTER, CENTER_LEFT, CENTER
    }

    public enum Zoom
    {
        DISABLED, AUTO_SCREEN_SCALING, CUSTOM_ZOOM, SINGLE_SCREEN_SCALING
    }
}
