using System;

namespace ElleLix.Visualization.GPI.IGPI
{
    /// <summary>
    /// Holds the constant values used for the performance index
    /// </summary>

    public sealed class Constants
    {
        // Marks the starting portion of the stream where GPI value is written
        public const int InitialRecord = 0;

        // Marks that no GPI value is available
        public const double NoGPIValueAvailable = -1;

        // Marks the recommended performance index value,which will result in near best visual effect
        public const double RecommendedPerformanceIndex = 5.0;

        /// <summary>
        /// Shares -1 with NoGPIValueAvailable, but is typed int, not double.
        /// </summary>
        public const int NotDefined = -1;

        // Key string for profile items
        public const string ProfileItems = "ProfileItems";

        // Key string for counter items
        public const string CounterItems = "CounterItems";

        // Key string for selected profile name 
        public const string SelectedProfileName = "SelectedProfileName";

        // Key string for result of dialog box
        public const string ResultOfDialog = "ResultOfDialog";

        public const string Time = "Time";

        public const int FirstItem = 1;

        public const int DefaultValue = 0;

        public const int HasOnlyOneEntry = 1;

        public const int UndefinedCounter = 0;

        /// <summary>
        /// One millisecond as a fraction of a second; for example 5 ms is 5 × 0.001 = 0.005.
        /// </summary>
        public const double Millisecond = 0.001;

        public const double MaxSubSecondValue = 10;

        /// <summary>
        /// The private constructor and sealed class keep this a holder of constants only; no
        /// instance can be made.
        /// </summary>
        private Constants()
        {
        }
    }

    /// <summary>
    /// This struct defines generic counter item containing counter
    /// type and counter value
    /// </summary>
    public struct CounterItem
    {
        public GPCounterItemType Type;
        public int Count;

        #region Operators

        public static bool operator ==(CounterItem value1, CounterItem value2)
        {
            if ((value1 == null) && (value2 == null))
            {
                return true;
            }

            if ((value1 == null) || (value2 == null))
            {
                return false;
            }

            return value1.Equals(value2);
        }

        public static bool operator !=(CounterItem value1, CounterItem value2)
        {
            // Defined through == so the two operators can never disagree.
            return (!(value1 == value2));
        }

        #endregion Operators

        #region Methods

        public override bool Equals(object obj)
        {
            if (obj is CounterItem)
            {
                CounterItem other = (CounterItem)obj;
                // Only Type and Count take part, so two items with the same type and count are
                // equal.
                return (Type == other.Type) && (Count == other.Count);
            }

            return false;
        }

        /// <summary>
        /// Returns HasCode
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Equal items give equal hashes, as Equals requires. Collisions occur, e.g. Count 1
            // with Line (1) and Count 2 with Rectangle (2) both give 0.
            return Count.GetHashCode() ^ Type.GetHashCode();
        }

        #endregion Methods
    }
}
