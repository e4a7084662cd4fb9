// Stand-in for the attaching part that the Blend SDK's behaviors, trigger actions and triggers have in common.
using System.Windows.Media.Animation;

namespace System.Windows.Interactivity
{
    public abstract class AttachableObject : Animatable, IAttachedObject
    {
        private DependencyObject associatedObject;

        internal AttachableObject()
        {
        }

        public DependencyObject AssociatedObject => associatedObject;

        /// <summary>
        /// Unlike the Blend SDK, which throws here for an object that is not a T, no type is
        /// checked.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == associatedObject)
            {
                return;
            }
            if (associatedObject != null)
            {
                throw new InvalidOperationException(GetType().Name + " can be attached to one object only.");
            }
            associatedObject = dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            associatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }
}
