using System;
using ElleLix.Visualization.GPI.GPICalculator;
using System.Collections.Generic;
using System.Collections;

namespace ElleLix.Visualization.GraphicEditor.GPI
{
    /// <summary>
    /// Exposes a GPIndexCalculator's counters and index for binding. The counter list is filled
    /// only once, when the object is constructed.
    /// </summary>
    class GPIViewModel : IDisposable
    {
        /// <summary>
        /// List of Counters
        /// </summary>
        IList<GPICounterItem> counterItemList;

        /// <summary>
        /// GPICalculator instance
        /// </summary>
        GPIndexCalculator gpiCalculator;

        /// <summary>
        /// Default constructor
        /// </summary>
        public GPIViewModel()
        {

        }

        /// <summary>
        /// Parameterized contructor
        /// </summary>
        /// <param name="gpiCalculator">GPICalculator instance GPIndexCalculator</param>
        public GPIViewModel(GPIndexCalculator gpiCalculator)
	    {
            // A null calculator leaves both fields unset. CounterItems then returns null, and
            // reading GPIValue throws NullReferenceException.
            if (gpiCalculator == null)
            {
                return;
            }

            this.gpiCalculator = gpiCalculator;

            // The calculator fills counterItemList through a ref argument, so CounterItems returns
            // whatever list it assigned.
            this.PrepareBindingDataSet();
	    }

        /// <summary>
        /// Releases resources.
        /// </summary>
        public void Dispose()
        {

        }

        /// <summary>
        /// Exposed user to get the counters
        /// </summary>
        public IList<GPICounterItem> CounterItems
        {
            get
            {
                return this.counterItemList;
            }
        }

        /// <summary>
        /// Exposed to get GPI value
        /// </summary>
        public double GPIValue
        {
            get 
            {
                // Each read calls GetGPI on the calculator; the value is not cached here.
                return this.gpiCalculator.GetGPI();
            }
        }

        /// <summary>
        /// Fills the counter list from the calculator
        /// </summary>
        private void PrepareBindingDataSet()
        {
            // Call to get counter items
            gpiCalculator.ProcessCountersTime(ref counterItemList);
        }
    }
}
