/*
 * Holds seven independent include switches, three for alarm state and four for severity, each
 * backed by a field that starts true. Every setter goes through one shared helper, which writes
 * the field and notifies the owning view model only when the value really changes.
 */
namespace ElleLix.Client.ProcessControlsInt.AlarmAdorner
{
    /// <summary>
    /// Which alarm states and severities an adorner counts; all are included at first. Each change
    /// makes the view model recompute its totals and border.
    /// </summary>
    public class AlarmFilter
    {
        /// <summary>
        /// The view model given at construction; any real change of a switch calls its
        /// RaiseTotalsChanged, so it has to be set before a setter changes a value.
        /// </summary>
        private readonly AlarmAdornerVM viewModel;

        private bool includeAcked = true;
        private bool includeUnacked = true;
        private bool includeReturn = true;
        private bool includeSeverity1 = true;
        private bool includeSeverity2 = true;
        private bool includeSeverity3 = true;
        private bool includeSeverity4 = true;

        public AlarmFilter(AlarmAdornerVM viewModel)
        {
            this.viewModel = viewModel;
        }

        public bool IncludeAcked
        {
            get { return this.includeAcked; }
            set { this.Set(ref this.includeAcked, value); }
        }

        public bool IncludeUnacked
        {
            get { return this.includeUnacked; }
            set { this.Set(ref this.includeUnacked, value); }
        }

        public bool IncludeReturn
        {
            get { return this.includeReturn; }
            set { this.Set(ref this.includeReturn, value); }
        }

        public bool IncludeSeverity1
        {
            get { return this.includeSeverity1; }
            set { this.Set(ref this.includeSeverity1, value); }
        }

        public bool IncludeSeverity2
        {
            get { return this.includeSeverity2; }
            set { this.Set(ref this.includeSeverity2, value); }
        }

        public bool IncludeSeverity3
        {
            get { return this.includeSeverity3; }
            set { this.Set(ref this.includeSeverity3, value); }
        }

        public bool IncludeSeverity4
        {
            get { return this.includeSeverity4; }
            set { this.Set(ref this.includeSeverity4, value); }
        }

        /// <summary>
        /// Taking the backing field by ref lets all seven setters share one comparison. Setting a
        /// switch to the value it already holds returns at once without notifying: for example,
        /// setting IncludeAcked to true while it is still true raises no totals change, so repeated
        /// writes of the same value cost nothing.
        /// </summary>
        private void Set(ref bool field, bool value)
        {
            if (field != value)
            {
                field = value;
                this.viewModel.RaiseTotalsChanged();
            }
        }
    }
}
