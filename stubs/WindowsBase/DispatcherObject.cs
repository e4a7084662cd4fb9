// Stand-in for System.Windows.Threading.DispatcherObject of WPF's WindowsBase: an object tied to the dispatcher of the thread that made it.
namespace System.Windows.Threading
{
    public abstract class DispatcherObject
    {
        protected DispatcherObject()
        {
            this.Dispatcher = Dispatcher.CurrentDispatcher;
        }

        public Dispatcher Dispatcher { get; }
    }
}
