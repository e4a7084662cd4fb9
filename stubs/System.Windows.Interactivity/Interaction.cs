// Stand-in for System.Windows.Interactivity.Interaction (Blend SDK): the behaviors and triggers attached to an object.
namespace System.Windows.Interactivity
{
    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new FrameworkPropertyMetadata(null));

        private static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached("ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// The object's behaviors, made and attached to it on first use.
        /// </summary>
        public static BehaviorCollection GetBehaviors(DependencyObject obj) => Get(obj, BehaviorsProperty, () => new BehaviorCollection());

        /// <summary>
        /// The object's triggers, made and attached to it on first use.
        /// </summary>
        public static TriggerCollection GetTriggers(DependencyObject obj) => Get(obj, TriggersProperty, () => new TriggerCollection());

        private static T Get<T>(DependencyObject obj, DependencyProperty property, Func<T> create) where T : DependencyObject, IAttachedObject
        {
            var collection = (T)obj.GetValue(property);
            if (collection == null)
            {
                collection = create();
                obj.SetValue(property, collection);
                collection.Attach(obj);
            }
            return collection;
        }
    }
}
