// Stand-in for System.Windows.Interactivity.TriggerBase (Blend SDK): holds actions, attaches them with itself and invokes them.
namespace System.Windows.Interactivity
{
    public abstract class TriggerBase : AttachableObject
    {
        protected TriggerBase()
        {
            Actions = new TriggerActionCollection();
        }

        public TriggerActionCollection Actions { get; }

        protected override void OnAttached()
        {
            Actions.Attach(AssociatedObject);
        }

        protected override void OnDetaching()
        {
            Actions.Detach();
        }

        /// <summary>
        /// Unlike the Blend SDK, there is no PreviewInvoke event and no IsEnabled check.
        /// </summary>
        protected void InvokeActions(object parameter)
        {
            foreach (TriggerAction action in Actions)
            {
                action.CallInvoke(parameter);
            }
        }
    }
}
