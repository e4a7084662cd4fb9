// Stand-in for System.Windows.Interactivity.BehaviorCollection (Blend SDK): the Behavior items attached to one object.
namespace System.Windows.Interactivity
{
    public sealed class BehaviorCollection : AttachableCollection<Behavior>
    {
        internal BehaviorCollection()
        {
        }

        protected override Freezable CreateInstanceCore() => new BehaviorCollection();
    }
}
