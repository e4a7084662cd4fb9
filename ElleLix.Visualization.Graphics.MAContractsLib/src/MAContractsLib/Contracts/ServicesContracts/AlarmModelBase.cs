/*
 * Base for alarm records that adds AlarmID and CustomizedId with change notification, plus
 * equality based on those two values. Equals needs both to match, while GetHashCode uses
 * CustomizedId when it is non-empty and AlarmID otherwise.
 */
using System;

namespace ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts
{
    [Serializable]
    public class AlarmModelBase : ModelBase
    {
        #region private variables
        private Guid arAlarmID;
        private string customizedId;
        #endregion

        #region construction
        public AlarmModelBase()
            : base(null, null)
        {
        }
        #endregion

        #region public properties
        public Guid AlarmID
        {
            get { return this.arAlarmID; }
            set 
            { 
                this.arAlarmID = value;
                OnPropertyChanged("AlarmID");
            }
        }

        public string CustomizedId
        {
            get { return this.customizedId; }
            set 
            { 
                this.customizedId = value;
                OnPropertyChanged("CustomizedId");
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Equal objects share both values, so either choice of hash keeps equal objects hashing
        /// alike.
        /// </summary>
        public override int GetHashCode()
        {
            if (!string.IsNullOrEmpty(this.customizedId))
            {
                return this.customizedId.GetHashCode();
            }
            else
            {
                return this.AlarmID.GetHashCode();
            }
        }


        /// <summary>
        /// CustomizedId is compared with ordinal == and AlarmID by value; a null argument or
        /// another type returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            AlarmModelBase alarmModelBase = obj as AlarmModelBase;
            if (alarmModelBase == null) return false;
            return (this.CustomizedId == alarmModelBase.CustomizedId && this.AlarmID == alarmModelBase.AlarmID);
        }

        /// <summary>
        /// Two nulls are equal and a single null is not. Otherwise the runtime types must match and
        /// the ToString results are compared, so 2.50m and 2.5m differ because their text differs.
        /// </summary>
        public static bool IsObjectEqual(object value1, object value2)
        {
            if (value1 == null && value2 == null)
            {
                return true;
            }

            if (value1 == null || value2 == null)
            {
                return false;
            }

            if (value1.GetType() != value2.GetType())
            {
                return false;
            }

            return ((value1.ToString() == value2.ToString()));
        }
        #endregion
    }
}
