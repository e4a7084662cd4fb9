// Stand-in for System.Windows.Interactivity.TriggerAction (Blend SDK): an action a trigger invokes on its object.
namespace System.Windows.Interactivity
{
    public abstract class TriggerAction : AttachableObject
    {
        internal void CallInvoke(object parameter)
        {
            Invoke(parameter);
        }

        protected abstract void Invoke(object parameter);
    }
}
