// Stand-in for System.Windows.Interactivity.TriggerAction<T> (Blend SDK): a trigger action whose object is a T.
namespace System.Windows.Interactivity
{
    public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
    {
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }
}
