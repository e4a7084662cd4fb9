// Stand-in for System.Windows.Interactivity.IAttachedObject (Blend SDK): an object attached to one DependencyObject.
namespace System.Windows.Interactivity
{
    public interface IAttachedObject
    {
        DependencyObject AssociatedObject { get; }

        void Attach(DependencyObject dependencyObject);

        void Detach();
    }
}
