using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Markup;
using TriggerAction = System.Windows.Interactivity.TriggerAction;
using TriggerBase = System.Windows.Interactivity.TriggerBase;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// Provides Style Behavors and Style Triggers similar to Microsoft's attached properties.
    /// </summary>
    public static class StyleInteraction
    {
        /// <summary>
        /// Backing store for the <see cref="Behaviors" /> property.
        /// </summary>
        public static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached(
                "Behaviors",
                typeof(StyleBehaviorCollection),
                typeof(StyleInteraction),
                new UIPropertyMetadata(null, OnBehaviorsChanged));

        /// <summary>
        /// Backing store for the <see cref="ResetBehaviors" /> property.
        /// </summary>
        public static readonly DependencyProperty ResetBehaviorsProperty =
            DependencyProperty.RegisterAttached(
                "ResetBehaviors",
                typeof(StyleBehaviorCollection),
                typeof(StyleInteraction),
                new UIPropertyMetadata(null, OnResetBehaviorsChanged));

        /// <summary>
        /// Backing store for the <see cref="Triggers" /> property.
        /// </summary>
        public static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached(
                "Triggers",
                typeof(StyleTriggerCollection),
                typeof(StyleInteraction),
                new UIPropertyMetadata(null, OnTriggersChanged));

        /// <summary>
        /// Backing store for the <see cref="ResetTriggers" /> property.
        /// </summary>
        public static readonly DependencyProperty ResetTriggersProperty =
            DependencyProperty.RegisterAttached(
                "ResetTriggers",
                typeof(StyleTriggerCollection),
                typeof(StyleInteraction),
                new UIPropertyMetadata(null, OnResetTriggersChanged));

        /// <summary>
        /// Gets <see cref="BehaviorsProperty"/> value attached to a <see cref="DependencyObject" />.
        /// </summary>
        /// <param name="obj">The dependency object to return the value from.</param>
        /// <returns>The value of the <see cref="BehaviorsProperty" />.</returns>
        public static StyleBehaviorCollection GetBehaviors(DependencyObject obj)
        {
            // Every accessor in this class rejects a null target before it touches the dependency
            // property.
            ThrowHelper.ThrowIfArgumentNull(obj, nameof(obj));
            return (StyleBehaviorCollection)obj.GetValue(BehaviorsProperty);
        }

        /// <summary>
        /// Sets <see cref="BehaviorsProperty"/> value and attaches it to a <see cref="DependencyObject" />.
        /// </summary>
        /// <param name="obj">The object to attach the value to.</param>
        /// <param name="value">The value to attach.</param>
        public static void SetBehaviors(DependencyObject obj, StyleBehaviorCollection value)
        {
            ThrowHelper.ThrowIfArgumentNull(obj, nameof(obj));
            obj.SetValue(BehaviorsProperty, value);
        }

        /// <summary>
        /// Gets <see cref="ResetBehaviorsProperty"/> value attached to a <see cref="DependencyObject" />.
        /// </summary>
        /// <param name="obj">The dependency object to return the value from.</param>
        /// <returns>The value of the <see cref="ResetBehaviorsProperty" />.</returns>
        public static StyleBehaviorCollection GetResetBehaviors(DependencyObject obj)
        {
            ThrowHelper.ThrowIfArgumentNull(obj, nameof(obj));
            return (StyleBehaviorCollection)obj.GetValue(ResetBehaviorsProperty);
        }

        /// <summary>
        /// Sets <see cref="ResetBehaviorsProperty"/> value and attaches it to a <see cref="DependencyObject" />.
        /// </summary>
        /// <param name="obj">The object to attach the value to.</param>
        /// <param name="value">The value to attach.</param>
        public static void SetResetBehaviors(DependencyObject obj, StyleBehaviorCollection value)
        {
            ThrowHelper.ThrowIfArgumentNull(obj, nameof(obj));
            obj.SetValue(ResetBehaviorsProperty, value);
        }

        /// <summary>
        /// Gets <see cref="TriggersProperty"/> value attached to a <see cref="DependencyObject" />.
        /// </summary>
        /// <param name="obj">The dependency object to return the value from.</param>
        /// <returns>The value of the <see cref="TriggersProperty" />.</returns>
        public static StyleTriggerCollection GetTriggers(DependencyObject obj)
        {
            ThrowHelper.ThrowIfArgumentNull(obj, nameof(obj));
            return (StyleTriggerCollection)obj.GetValue(TriggersProperty);
        }

        /// <summary>
        /// Sets <see cref="TriggersProperty"/> value and attaches it to a <see cref="DependencyObject" />.
        /// </summary>
        /// <param name="obj">The object to attach the value to.</param>
        /// <param name="value">The value to attach.</param>
        public static void SetTriggers(DependencyObject obj, StyleTriggerCollection value)
        {
            ThrowHelper.ThrowIfArgumentNull(obj, nameof(obj));
            obj.SetValue(TriggersProperty, value);
        }

        /// <summary>
        /// Gets <see cref="ResetTriggersProperty"/> value attached to a <see cref="DependencyObject" />.
        /// </summary>
        /// <param name="obj">The dependency object to return the value from.</param>
        /// <returns>The value of the <see cref="ResetTriggersProperty" />.</returns>
        public static StyleTriggerCollection GetResetTriggers(DependencyObject obj)
        {
            ThrowHelper.ThrowIfArgumentNull(obj, nameof(obj));
            return (StyleTriggerCollection)obj.GetValue(ResetTriggersProperty);
        }

        /// <summary>
        /// Sets <see cref="ResetTriggersProperty"/> value and attaches it to a <see cref="DependencyObject" />.
        /// </summary>
        /// <param name="obj">The object to attach the value to.</param>
        /// <param name="value">The value to attach.</param>
        public static void SetResetTriggers(DependencyObject obj, StyleTriggerCollection value)
        {
            ThrowHelper.ThrowIfArgumentNull(obj, nameof(obj));
            obj.SetValue(ResetTriggersProperty, value);
        }

        /// <summary>
        /// Copies the style's behaviors into Interaction.Behaviors, a collection a style setter
        /// cannot assign directly. Items are appended to whatever the element already has. Setting
        /// a new value adds again and removes nothing. A null value returns early and leaves
        /// attached behaviors in place.
        /// </summary>
        private static void OnBehaviorsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null)
            {
                return;
            }

            // Interaction.GetBehaviors creates the collection on first access, so the loop always
            // has a target.
            var behaviors = Interaction.GetBehaviors(d);
            foreach (Behavior behavior in (StyleBehaviorCollection)e.NewValue)
            {
                behaviors.Add((Behavior)behavior.Clone());
            }
        }

        /// <summary>
        /// Same as OnBehaviorsChanged, but it clears first. The style's list replaces earlier
        /// behaviors instead of adding to them.
        /// </summary>
        private static void OnResetBehaviorsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null)
            {
                return;
            }

            var behaviors = Interaction.GetBehaviors(d);
            // Clearing removes every behavior on the element, including ones declared directly on
            // it and not by this style.
            behaviors.Clear();

            foreach (Behavior behavior in (StyleBehaviorCollection)e.NewValue)
            {
                behaviors.Add((Behavior)behavior.Clone());
            }
        }

        /// <summary>
        /// Triggers counterpart of OnBehaviorsChanged. It appends the style's triggers to
        /// Interaction.Triggers, and a null value leaves existing triggers untouched.
        /// </summary>
        private static void OnTriggersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null)
            {
                return;
            }

            var triggers = Interaction.GetTriggers(d);
            foreach (TriggerBase trigger in (StyleTriggerCollection)e.NewValue)
            {
                triggers.Add(CloneWithActions(trigger));
            }
        }

        /// <summary>
        /// Triggers counterpart of OnResetBehaviorsChanged. All triggers already on the element are
        /// removed before the style's triggers are added.
        /// </summary>
        private static void OnResetTriggersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null)
            {
                return;
            }

            var triggers = Interaction.GetTriggers(d);
            // After this step the element holds exactly the triggers in the new value, in the same
            // order.
            triggers.Clear();

            foreach (TriggerBase trigger in (StyleTriggerCollection)e.NewValue)
            {
                triggers.Add(CloneWithActions(trigger));
            }
        }

        /// <summary>
        /// Each element needs its own trigger. Actions is not copied by Clone, so the actions are
        /// cloned into the copy here.
        /// </summary>
        private static TriggerBase CloneWithActions(TriggerBase trigger)
        {
            var clone = (TriggerBase)trigger.Clone();
            foreach (TriggerAction action in trigger.Actions)
            {
                clone.Actions.Add((TriggerAction)action.Clone());
            }

            return clone;
        }
    }
}
