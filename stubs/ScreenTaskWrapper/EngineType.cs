// Stand-in for the native screen-task compiler's engine kinds (ScreenTaskWrapper.EngineType).
namespace ScreenTaskWrapper
{
    public enum EngineType
    {
        ET_EXECUTION
    }
}
