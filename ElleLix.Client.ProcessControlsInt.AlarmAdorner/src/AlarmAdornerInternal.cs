using System.Windows;
using System.Windows.Documents;
using ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider;

namespace ElleLix.Client.ProcessControlsInt.AlarmAdorner
{
    /// <summary>
    /// The alarm adorner of an element: its view model subscribes alarm data within the adorner's
    /// data subscription.
    /// </summary>
    public class AlarmAdornerInternal : Adorner
    {
        public AlarmAdornerInternal(UIElement adornedElement, DataConnection dataSubscription)
            : base(adornedElement)
        {
            this.DataSubscription = dataSubscription;
        }

        /// <summary>
        /// Gets the data subscription (the data connection of the adorned element's display) the
        /// alarm data is monitored on.
        /// </summary>
        public DataConnection DataSubscription { get; }
    }
}
