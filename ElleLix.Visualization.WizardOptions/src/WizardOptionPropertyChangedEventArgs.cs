/*
 * Carries a property change together with the values before and after it, keeping its own copy of
 * the name so that the overridden PropertyName returns what the constructor was given.
 */
using System.ComponentModel;

namespace ElleLix.Visualization.WizardOptions
{
    public class WizardOptionPropertyChangedEventArgs : PropertyChangedEventArgs
    {
        string propertyName;
        object oldValue;
        object newValue;

        public WizardOptionPropertyChangedEventArgs(string propertyVal, object oldVal, object newVal)
            : base(propertyVal)
        {
            this.propertyName = propertyVal;
            this.oldValue = oldVal;
            this.newValue = newVal;
        }

        /// <summary>
        /// Returns the field set by the constructor, which holds the same string that was passed to
        /// the base class.
        /// </summary>
        public override string PropertyName
        {
            get { return propertyName; }

        }
        public object OldValue
        {
            get { return oldValue; }
        }
        public object NewValue
        {
            get { return newValue; }
        }
    }
   
}
