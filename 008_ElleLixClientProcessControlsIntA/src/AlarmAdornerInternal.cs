using System.Windows;
using System.Windows.Documents;

namespace ElleLix.Client.ProcessControlsInt.AlarmAdorner
{
    /// <summary>
    /// The alarm adorner of an element: its view model subscribes alarm data within the adorner's
    /// data subscription.
    /// </summary>
    public class AlarmAdornerInternal : Adorner
    {
        public AlarmAdornerInternal(UIElement adornedElement, object dataSubscription)
            : base(adornedElement)
        {
            this.DataSubscription = dataSubscription;
        }

        /// <summary>
        /// Gets the data subscription (of the adorned element's display) the alarm data belongs to.
        /// </summary>
        public object DataSubscription { get; }
    }
}
