// Stand-in for System.Windows.Interactivity.TriggerActionCollection (Blend SDK): the TriggerAction items attached to one object.
namespace System.Windows.Interactivity
{
    public sealed class TriggerActionCollection : AttachableCollection<TriggerAction>
    {
        internal TriggerActionCollection()
        {
        }

        protected override Freezable CreateInstanceCore() => new TriggerActionCollection();
    }
}
