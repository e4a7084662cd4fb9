// Stand-in for the native screen-task compiler's ScreenAttributes.
namespace ScreenTaskWrapper
{
    public class ScreenAttributes
    {
        public int Security { get; set; }
    }
}
