// Stand-in for System.Windows.Interactivity.Behavior<T> (Blend SDK): a behavior whose associated object is a T.
namespace System.Windows.Interactivity
{
    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }
}
