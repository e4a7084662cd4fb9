// Stand-in for System.Windows.Interactivity.TriggerCollection (Blend SDK): the TriggerBase items attached to one object.
namespace System.Windows.Interactivity
{
    public sealed class TriggerCollection : AttachableCollection<TriggerBase>
    {
        internal TriggerCollection()
        {
        }

        protected override Freezable CreateInstanceCore() => new TriggerCollection();
    }
}
