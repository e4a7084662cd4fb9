using System.Windows;

namespace StudioToolkitNetSample
{
    public partial class App : Application
    {
    }
}
