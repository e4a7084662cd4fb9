// Stand-in for the native screen-task compiler's session (ScreenTaskWrapper.ScreenTaskWrapper): Init/End and IsInitialized.
namespace ScreenTaskWrapper
{
    public static class ScreenTaskWrapper
    {
        public static bool IsInitialized { get; private set; }
        public static EngineType Engine { get; private set; }
        public static string TagListPath { get; private set; }
        public static string ClassListPath { get; private set; }

        public static void Init(EngineType engine, string tagListPath, string classListPath, int mode, bool verbose)
        {
            Engine = engine;
            TagListPath = tagListPath;
            ClassListPath = classListPath;
            IsInitialized = true;
        }

        public static void End()
        {
            IsInitialized = false;
        }
    }
}
