// Stand-in for System.Windows.Media.DoubleCollection of WPF's PresentationCore (Mono has none): a list of numbers, e.g. a dash pattern.
using System.Collections;
using System.Collections.Generic;

namespace System.Windows.Media
{
    public sealed class DoubleCollection : Freezable, IEnumerable<double>
    {
        private readonly List<double> items = new List<double>();

        public void Add(double value)
        {
            this.items.Add(value);
        }

        public IEnumerator<double> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        protected override Freezable CreateInstanceCore()
        {
            return new DoubleCollection();
        }
    }
}
