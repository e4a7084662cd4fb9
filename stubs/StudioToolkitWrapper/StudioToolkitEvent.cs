// Stand-in for StudioToolkitWrapper.StudioToolkitEvent (the missing C++/CLI wrapper): the event kinds, used as publish-rate types.
namespace StudioToolkitWrapper
{
    public enum StudioToolkitEvent
    {
        STUDIO_TOOLKIT_EVENT_EXPRESSION = 2,
        STUDIO_TOOLKIT_EVENT_DATASOURCE = 3,
    }
}
