using System;
using System.Collections.Generic;
using ElleLix.Visualization.GPI.IGPI;

namespace ElleLix.Visualization.GPI.GPICalculator
{
    /// <summary>
    /// Works out a graphic's performance index from its counters. The graphic gives how many
    /// items of each kind it holds; the profile gives the time, in milliseconds, one item of each
    /// kind takes to show.
    /// </summary>
    public class GPIndexCalculator
    {
        private readonly IGPICounter m_counter;
        private readonly IDictionary<GPCounterItemType, double> m_profile;

        /// <summary>
        /// Creates a calculator for one graphic.
        /// </summary>
        /// <param name="counter">The graphic's counters.</param>
        /// <param name="profile">Time in milliseconds that one item of each kind takes; a kind
        /// the profile does not name takes none.</param>
        public GPIndexCalculator(IGPICounter counter, IDictionary<GPCounterItemType, double> profile)
        {
            if (counter == null)
            {
                throw new ArgumentNullException("counter");
            }

            m_counter = counter;
            m_profile = profile ?? new Dictionary<GPCounterItemType, double>();
        }

        /// <summary>
        /// Returns the index: the maximum, 10, less the seconds all counted items take, and no
        /// less than 0. A graphic taking 5 seconds gets the recommended 5.
        /// </summary>
        public double GetGPI()
        {
            double milliseconds = 0;
            foreach (CounterItem item in m_counter.GetCounterInfo())
            {
                milliseconds += GetTime(item);
            }

            return Math.Max(0, Constants.MaxSubSecondValue - milliseconds * Constants.Millisecond);
        }

        /// <summary>
        /// Gives a new list with one counter item for each kind of content the graphic holds,
        /// with its count and the time its items take.
        /// </summary>
        public void ProcessCountersTime(ref IList<GPICounterItem> counterItems)
        {
            counterItems = new List<GPICounterItem>();
            foreach (CounterItem item in m_counter.GetCounterInfo())
            {
                if (item.Count <= Constants.DefaultValue)
                {
                    continue;
                }

                GPICounterItem counterItem = new GPICounterItem();
                counterItem.CounterType = item.Type;
                counterItem.CounterDescription = item.Type.ToString();
                counterItem.ItemCount = item.Count;
                counterItem.Time = GetTime(item);
                counterItems.Add(counterItem);
            }
        }

        private double GetTime(CounterItem item)
        {
            double itemTime;
            if (!m_profile.TryGetValue(item.Type, out itemTime))
            {
                itemTime = Constants.DefaultValue;
            }

            return item.Count * itemTime;
        }
    }
}
