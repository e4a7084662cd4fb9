// Stand-in for System.Windows.Freezable of WPF's WindowsBase: an object that can be made read-only.
namespace System.Windows
{
    public abstract class Freezable : DependencyObject
    {
        public bool IsFrozen { get; private set; }

        public void Freeze()
        {
            this.IsFrozen = true;
        }

        protected abstract Freezable CreateInstanceCore();
    }
}
