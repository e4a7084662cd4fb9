/*
 * A serializable alarm record; each property setter stores its value and raises OnPropertyChanged
 * with the property's name. Properties backed by ar-prefixed fields drop the prefix in their
 * public name, except ArLimit. Equals compares every property except AlarmHandle and uses
 * IsObjectEqual for the two Object-typed values. It then also requires the base identity check on
 * CustomizedId and AlarmID. GetHashCode is left to the base class, which hashes only that
 * identity, so equal records hash alike.
 */
using System;

namespace ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts
{
    [Serializable]
    public class AlarmData : AlarmModelBase
    {
        #region Private member variables
        /// <summary>
        /// Fields not initialized here start at their type's default, so strings and objects are
        /// null and DateTime fields hold DateTime.MinValue.
        /// </summary>
        private String accessName;
        private String ackComment;
        private String ackNode;
        private String ackOperatorDomain;
        private String ackOperatorFullName;
        private String ackOperatorName;
        private String alarmDescription;
        private Int64 alarmDuration;
        private Int64 alarmHandle;
        private String alarmName;
        private DateTime arAckTime;
        /// <summary>
        /// The explicit zeros match the defaults these numeric fields would have anyway.
        /// </summary>
        private Int16 arAlmSelected = 0;
        private String arClass;
        /// <summary>
        /// Typed as Object, as is arLimit below, so equality goes through IsObjectEqual rather than
        /// ==.
        /// </summary>
        private Object arDataValue;
        private Object arLimit;
        private DateTime arOrigTime;
        private UInt16 arOutstandingAcks = 0;
        private DateTime arRtnTime;
        private AlarmState arState;
        private DateTime arSubTime;
        private DateTime arTime;
        private float arTimeDelay;
        private AlarmTransition arTransition;
        private String arType;
        private float arUserReal1;
        private float arUserReal2;
        private Int16 arwPri = 0;
        private UInt16 arwVersion = 0;
        private UInt16 arwWeight = 0;
        private String groupName;
        private String limit;
        private String operatorDomain;
        private String operatorFullName;
        private String operatorName;
        private String providerName;
        private String tagComment;
        private Int64 unAckDuration = 0;
        private String userString;
        private String value;
        #endregion

        #region Construction
        /// <summary>
        /// Leaves every field at its initial value.
        /// </summary>
        public AlarmData() { }
        #endregion

        #region Private methods
        /// <summary>
        /// Adds no cleanup of its own and defers to the base class.
        /// </summary>
        protected override void DisposeManaged()
        {
            base.DisposeManaged();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The setters assign without comparing to the old value, so assigning the same value still
        /// raises a change notification.
        /// </summary>
        public String AccessName
        {
            get { return this.accessName; }
            set 
            { 
                this.accessName = value;
                this.OnPropertyChanged("AccessName");
            }
        }

        public String AckComment
        {
            get { return this.ackComment; }
            set 
            { 
                this.ackComment = value;
                this.OnPropertyChanged("AckComment");
            }
        }

        public String AckNode
        {
            get { return this.ackNode; }
            set 
            { 
                this.ackNode = value;
                this.OnPropertyChanged("AckNode");
            }
        }

        public String AckOperatorDomain
        {
            get { return this.ackOperatorDomain; }
            set 
            { 
                this.ackOperatorDomain = value;
                this.OnPropertyChanged("AckOperatorDomain");
            }
        }

        public String AckOperatorFullName
        {
            get { return this.ackOperatorFullName; }
            set 
            { 
                this.ackOperatorFullName = value;
                this.OnPropertyChanged("AckOperatorFullName");
            }
        }

        public String AckOperatorName
        {
            get { return this.ackOperatorName; }
            set 
            { 
                this.ackOperatorName = value;
                this.OnPropertyChanged("AckOperatorName");
            }
        }

        public String AlarmDescription
        {
            get { return this.alarmDescription; }
            set 
            { 
                this.alarmDescription = value;
                this.OnPropertyChanged("AlarmDescription");
            }
        }

        /// <summary>
        /// Stored as a plain Int64; this code sets no unit or range for it.
        /// </summary>
        public Int64 AlarmDuration
        {
            get { return this.alarmDuration; }
            set 
            { 
                this.alarmDuration = value;
                this.OnPropertyChanged("AlarmDuration");
            }
        }

        /// <summary>
        /// AlarmHandle is not compared in Equals, so two records that differ only here compare
        /// equal.
        /// </summary>
        public Int64 AlarmHandle
        {
            get { return this.alarmHandle; }
            set 
            { 
                this.alarmHandle = value;
                this.OnPropertyChanged("AlarmHandle");
            }
        }

        public String AlarmName
        {
            get { return this.alarmName; }
            set 
            { 
                this.alarmName = value;
                this.OnPropertyChanged("AlarmName");
            }
        }

        /// <summary>
        /// Backed by arAckTime; this and the other ar-prefixed fields are exposed under names
        /// without the prefix.
        /// </summary>
        public DateTime AckTime
        {
            get { return this.arAckTime; }
            set 
            { 
                this.arAckTime = value;
                this.OnPropertyChanged("AckTime");
            }
        }

        /// <summary>
        /// Starts at 0 through the explicit field initializer and is compared with != in Equals.
        /// </summary>
        public Int16 AlarmSelected
        {
            get { return this.arAlmSelected; }
            set 
            { 
                this.arAlmSelected = value;
                this.OnPropertyChanged("AlarmSelected");
            }
        }

        public String Class
        {
            get { return this.arClass; }
            set 
            { 
                this.arClass = value;
                this.OnPropertyChanged("Class");
            }
        }

        /// <summary>
        /// Holds any object. Equals compares it by runtime type and ToString text through
        /// IsDataValueEqual.
        /// </summary>
        public Object DataValue
        {
            get { return this.arDataValue; }
            set 
            { 
                this.arDataValue = value;
                this.OnPropertyChanged("DataValue");
            }
        }

        /// <summary>
        /// The only property that keeps the ar prefix in its name, which keeps it apart from the
        /// string Limit property below.
        /// </summary>
        public Object ArLimit
        {
            get { return this.arLimit; }
            set 
            { 
                this.arLimit = value;
                this.OnPropertyChanged("ArLimit");
            }
        }

        /// <summary>
        /// OriginTime, RtnTime, SubTime and Time start at DateTime.MinValue until set. Equals
        /// compares them with !=, which looks only at ticks and ignores DateTime.Kind.
        /// </summary>
        public DateTime OriginTime
        {
            get { return this.arOrigTime; }
            set 
            { 
                this.arOrigTime = value;
                this.OnPropertyChanged("OriginTime");
            }
        }

        public UInt16 OutstandingAcks
        {
            get { return this.arOutstandingAcks; }
            set 
            { 
                this.arOutstandingAcks = value;
                this.OnPropertyChanged("OutstandingAcks");
            }
        }

        public DateTime RtnTime
        {
            get { return this.arRtnTime; }
            set 
            { 
                this.arRtnTime = value;
                this.OnPropertyChanged("RtnTime");
            }
        }

        /// <summary>
        /// Compared with != in Equals, so both records must hold the same AlarmState value.
        /// </summary>
        public AlarmState State
        {
            get { return this.arState; }
            set 
            { 
                this.arState = value;
                this.OnPropertyChanged("State");
            }
        }

        public DateTime SubTime
        {
            get { return this.arSubTime; }
            set 
            { 
                this.arSubTime = value;
                this.OnPropertyChanged("SubTime");
            }
        }

        public DateTime Time
        {
            get { return this.arTime; }
            set 
            { 
                this.arTime = value;
                this.OnPropertyChanged("Time");
            }
        }

        /// <summary>
        /// Equals compares this float with !=, so a NaN here makes a record unequal even to itself.
        /// </summary>
        public float TimeDelay
        {
            get { return this.arTimeDelay; }
            set 
            { 
                this.arTimeDelay = value;
                this.OnPropertyChanged("TimeDelay");
            }
        }

        public AlarmTransition Transition
        {
            get { return this.arTransition; }
            set 
            { 
                this.arTransition = value;
                this.OnPropertyChanged("Transition");
            }
        }

        /// <summary>
        /// Inside this class the simple name Type now means this property, so System.Type has to be
        /// written in full.
        /// </summary>
        public String Type
        {
            get { return this.arType; }
            set 
            { 
                this.arType = value;
                this.OnPropertyChanged("Type");
            }
        }

        /// <summary>
        /// Like TimeDelay, a NaN in UserReal1 or UserReal2 makes Equals return false for a record
        /// against itself.
        /// </summary>
        public float UserReal1
        {
            get { return this.arUserReal1; }
            set 
            { 
                this.arUserReal1 = value;
                this.OnPropertyChanged("UserReal1");
            }
        }

        public float UserReal2
        {
            get { return this.arUserReal2; }
            set 
            { 
                this.arUserReal2 = value;
                this.OnPropertyChanged("UserReal2");
            }
        }

        public Int16 Pri
        {
            get { return this.arwPri; }
            set 
            { 
                this.arwPri = value;
                this.OnPropertyChanged("Pri");
            }
        }

        /// <summary>
        /// Version and Weight are unsigned 16-bit values from 0 to 65535 and start at 0.
        /// </summary>
        public UInt16 Version
        {
            get { return this.arwVersion; }
            set 
            { 
                this.arwVersion = value;
                this.OnPropertyChanged("Version");
            }
        }

        public UInt16 Weight
        {
            get { return this.arwWeight; }
            set 
            { 
                this.arwWeight = value;
                this.OnPropertyChanged("Weight");
            }
        }

        /// <summary>
        /// Null and empty are different values: Equals treats a null GroupName and "" as unequal,
        /// as it does for every string property.
        /// </summary>
        public String GroupName
        {
            get { return this.groupName; }
            set 
            { 
                this.groupName = value;
                this.OnPropertyChanged("GroupName");
            }
        }

        /// <summary>
        /// A string, unlike ArLimit. Equals compares the two separately: Limit with == and ArLimit
        /// through IsObjectEqual.
        /// </summary>
        public String Limit
        {
            get { return this.limit; }
            set 
            { 
                this.limit = value;
                this.OnPropertyChanged("Limit");
            }
        }

        public String OperatorDomain
        {
            get { return this.operatorDomain; }
            set 
            { 
                this.operatorDomain = value;
                this.OnPropertyChanged("OperatorDomain");
            }
        }

        public String OperatorFullName
        {
            get { return this.operatorFullName; }
            set 
            { 
                this.operatorFullName = value;
                this.OnPropertyChanged("OperatorFullName");
            }
        }

        public String OperatorName
        {
            get { return this.operatorName; }
            set 
            { 
                this.operatorName = value;
                this.OnPropertyChanged("OperatorName");
            }
        }

        public String ProviderName
        {
            get { return this.providerName; }
            set 
            { 
                this.providerName = value;
                this.OnPropertyChanged("ProviderName");
            }
        }

        public String TagComment
        {
            get { return this.tagComment; }
            set 
            { 
                this.tagComment = value;
                this.OnPropertyChanged("TagComment");
            }
        }

        /// <summary>
        /// Explicitly initialized to 0; as with AlarmDuration, this code gives it no unit.
        /// </summary>
        public Int64 UnAckDuration
        {
            get { return this.unAckDuration; }
            set 
            { 
                this.unAckDuration = value;
                this.OnPropertyChanged("UnAckDuration");
            }
        }

        public String UserString
        {
            get { return this.userString; }
            set 
            { 
                this.userString = value;
                this.OnPropertyChanged("UserString");
            }
        }

        /// <summary>
        /// The field is named value, the same as the setter's implicit parameter, so this.value is
        /// needed to reach the field.
        /// </summary>
        public String Value
        {
            get { return this.value; }
            set 
            { 
                this.value = value;
                this.OnPropertyChanged("Value");
            }
        }
        #endregion

        #region public methods

        /// <summary>
        /// Delegates to the base hash of CustomizedId or AlarmID. Records that are Equal share both
        /// of these, so they also share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns false for null or a non-AlarmData argument. String properties compare with ==,
        /// which is ordinal and case-sensitive, so "Tank" and "tank" differ. DateTime and numeric
        /// values compare exactly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public override bool Equals(object obj)
        {
            AlarmData ad = obj as AlarmData;
            if (ad == null) return false;

            AlarmData data = this;
            // The || chain stops at the first differing property, so the later comparisons,
            // including the base check, are skipped once one differs.
            if (ad.AccessName != data.AccessName ||
                ad.AckComment != data.AckComment ||
                ad.AckNode != data.AckNode ||
                ad.AckOperatorDomain != data.AckOperatorDomain ||
                ad.AckOperatorFullName != data.AckOperatorFullName ||
                ad.AckOperatorName != data.AckOperatorName ||
                ad.AckTime != data.AckTime ||
                ad.AlarmDescription != data.AlarmDescription ||
                ad.AlarmDuration != data.AlarmDuration ||
                ad.AlarmName != data.AlarmName ||
                ad.AlarmSelected != data.AlarmSelected ||
                !ad.IsLimitEqual(data)||
                ad.Class != data.Class ||
                !ad.IsDataValueEqual(data) ||

                ad.GroupName != data.GroupName ||
                ad.Limit != data.Limit ||
                ad.OperatorDomain != data.OperatorDomain ||
                ad.OperatorFullName != data.OperatorFullName ||
                ad.OperatorName != data.OperatorName ||
                ad.OriginTime != data.OriginTime ||
                ad.OutstandingAcks != data.OutstandingAcks ||
                ad.Pri != data.Pri ||
                ad.ProviderName != data.ProviderName ||
                ad.RtnTime != data.RtnTime ||
                ad.State != data.State ||
                ad.SubTime != data.SubTime ||
                ad.TagComment != data.TagComment ||
                ad.Time != data.Time ||
                ad.TimeDelay != data.TimeDelay ||
                ad.Transition != data.Transition ||
                ad.Type != data.Type ||
                ad.UnAckDuration != data.UnAckDuration ||
                ad.UserReal1 != data.UserReal1 ||
                ad.UserReal2 != data.UserReal2 ||
                ad.UserString != data.UserString ||
                ad.Value != data.Value ||
                ad.Version != data.Version ||
                ad.Weight != data.Weight ||
                !base.Equals(obj))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// newData must not be null, since its property is read directly. Example: an int 5 and a
        /// long 5 have different runtime types and compare unequal, while two doubles of 1.5
        /// compare equal by their ToString text.
        /// </summary>
        public bool IsDataValueEqual(AlarmData newData)
        {
            return IsObjectEqual(this.arDataValue, newData.DataValue);
        }

        /// <summary>
        /// Applies the same rule as IsDataValueEqual to ArLimit.
        /// </summary>
        public bool IsLimitEqual(AlarmData newData)
        {
            return IsObjectEqual(this.arLimit, newData.ArLimit);
        }


        #endregion
    }
}
