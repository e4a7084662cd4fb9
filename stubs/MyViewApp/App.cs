// Stand-in for the view application's App class: the running application, which the host sets.
namespace ElleLix.Visualization.Client.Application.View
{
    public static class App
    {
        public static object Application { get; set; }
    }
}
