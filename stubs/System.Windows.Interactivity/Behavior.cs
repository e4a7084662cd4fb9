// Stand-in for System.Windows.Interactivity.Behavior (Blend SDK): attaches to one object and calls OnAttached/OnDetaching.
namespace System.Windows.Interactivity
{
    public abstract class Behavior : AttachableObject
    {
    }
}
