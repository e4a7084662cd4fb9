/*
 * Maps alarm records from the alarm data provider onto AlarmData objects. GenerateAlarmData
 * creates a new AlarmData and assigns every mapped property from the record. UpdateAlarmData takes
 * an existing AlarmData, compares each property with the record, assigns only those that differ
 * and returns the same instance. IsValidRecord is a separate check that rejects records lacking a
 * name or an ID. Both mapping methods use the same field-to-property pairs, so a field added to
 * one needs the same pair in the other to keep them in step.
 */
using System;
using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;

namespace ElleLix.Visualization.Graphics.AlarmControlModel
{
    /// <summary>
    /// Extensions class.
    /// </summary>
    internal static class AlarmRecordExtensions
    {
        /// <summary>
        /// Extension method for AlarmData class.
        /// </summary>
        /// <param name="record">
        ///  AlarmMgrDataProviderCOM.AlarmRecord instance.
        /// </param>
        /// <returns>
        /// alarmData instance
        /// </returns>
        internal static AlarmData GenerateAlarmData(this AlarmMgrDataProviderCOM.AlarmRecord record)
        {
            // Starts from a fresh AlarmData, so any property not assigned below keeps whatever
            // default AlarmData gives it; the record is only read here.
            AlarmData alarmData = new AlarmData();
            alarmData.AccessName = record.AccessName;
            alarmData.AckComment = record.AckComment;
            alarmData.AckNode = record.AckNode;
            alarmData.AckOperatorDomain = record.AckOperatorDomain;
            alarmData.AckOperatorFullName = record.AckOperatorFullName;
            alarmData.AckOperatorName = record.AckOperatorName;
            // Most ar_-prefixed record fields map to shorter property names, e.g. ar_AckTime to
            // AckTime, ar_OrigTime to OriginTime and ar_AlmSelected to AlarmSelected; unprefixed
            // fields such as AckComment keep their name.
            alarmData.AckTime = record.ar_AckTime;
            alarmData.AlarmDescription = record.AlarmDescription;
            alarmData.AlarmDuration = record.AlarmDuration;
            alarmData.AlarmHandle = record.AlarmHandle;
            alarmData.AlarmID = record.ar_AlarmID;
            alarmData.AlarmName = record.AlarmName;
            alarmData.AlarmSelected = record.ar_AlmSelected;
            // ar_Limit goes to ArLimit while the unprefixed Limit field below goes to Limit; these
            // are two separate properties and both are copied.
            alarmData.ArLimit = record.ar_Limit;
            alarmData.Class = record.ar_Class;
            alarmData.DataValue = record.ar_DataValue;
            alarmData.GroupName = record.GroupName;
            alarmData.Limit = record.Limit;
            alarmData.OperatorDomain = record.OperatorDomain;
            alarmData.OperatorFullName = record.OperatorFullName;
            alarmData.OperatorName = record.OperatorName;
            alarmData.OriginTime = record.ar_OrigTime;
            alarmData.OutstandingAcks = record.ar_OutstandingAcks;
            // Priority comes from ar_wPri, which drops both the ar_ prefix and the w;
            // UpdateAlarmData compares Pri against the same field.
            alarmData.Pri = record.ar_wPri;
            alarmData.ProviderName = record.ProviderName;
            alarmData.RtnTime = record.ar_RtnTime;
            alarmData.State = record.ar_State;
            alarmData.SubTime = record.ar_SubTime;
            alarmData.TagComment = record.TagComment;
            alarmData.Time = record.ar_Time;
            alarmData.TimeDelay = record.ar_TimeDelay;
            alarmData.Transition = record.ar_Transition;
            alarmData.Type = record.ar_Type;
            alarmData.UnAckDuration = record.UnAckDuration;
            alarmData.UserReal1 = record.ar_UserReal1;
            alarmData.UserReal2 = record.ar_UserReal2;
            alarmData.UserString = record.UserString;
            alarmData.Value = record.Value;
            // Version and Weight likewise come from the w-prefixed fields ar_wVersion and
            // ar_wWeight.
            alarmData.Version = record.ar_wVersion;
            alarmData.Weight = record.ar_wWeight;

            return alarmData;
        }

        /// <summary>
        /// Updates an existing AlarmData in place and returns it. Each property is compared with
        /// its record field and assigned only when they differ, so for a record identical to data
        /// no setter runs at all. If a setter does more than store its value, that work happens
        /// only for properties that actually changed.
        /// </summary>
        internal static AlarmData UpdateAlarmData(this AlarmMgrDataProviderCOM.AlarmRecord record, AlarmData data)
        {
            // A null data comes back as null; no new AlarmData is created here, so a caller
            // without an existing object has to use GenerateAlarmData instead.
            if (data == null)
            {
                return data;
            }

            // Every block below follows this compare-then-assign pattern with the same pairs as
            // GenerateAlarmData; e.g. if data.AccessName and record.AccessName hold equal values,
            // the assignment is skipped.
            if (data.AccessName != record.AccessName)
            {
                data.AccessName = record.AccessName;
            }

            if (data.AckComment != record.AckComment)
            {
                data.AckComment = record.AckComment;
            }

            if (data.AckNode != record.AckNode)
            {
                data.AckNode = record.AckNode;
            }

            if (data.AckOperatorDomain != record.AckOperatorDomain)
            {
                data.AckOperatorDomain = record.AckOperatorDomain;
            }

            if (data.AckOperatorFullName != record.AckOperatorFullName)
            {
                data.AckOperatorFullName = record.AckOperatorFullName;
            }

            if (data.AckOperatorName != record.AckOperatorName)
            {
                data.AckOperatorName = record.AckOperatorName;
            }

            if (data.AckTime != record.ar_AckTime)
            {
                data.AckTime = record.ar_AckTime;
            }

            if (data.AlarmDescription != record.AlarmDescription)
            {
                data.AlarmDescription = record.AlarmDescription;
            }

            if (data.AlarmDuration != record.AlarmDuration)
            {
                data.AlarmDuration = record.AlarmDuration;
            }

            if (data.AlarmHandle != record.AlarmHandle)
            {
                data.AlarmHandle = record.AlarmHandle;
            }

            if (data.AlarmID != record.ar_AlarmID)
            {
                data.AlarmID = record.ar_AlarmID;
            }

            if (data.AlarmName != record.AlarmName)
            {
                data.AlarmName = record.AlarmName;
            }

            if (data.AlarmSelected != record.ar_AlmSelected)
            {
                data.AlarmSelected = record.ar_AlmSelected;
            }

            // ArLimit is compared through AlarmModelBase.IsObjectEqual rather than !=, so whether
            // it counts as changed is decided by that helper, not by the operator used for the
            // other properties.
            if (!AlarmModelBase.IsObjectEqual(data.ArLimit, record.ar_Limit))
            {
                data.ArLimit = record.ar_Limit;
            }

            if (data.Class != record.ar_Class)
            {
                data.Class = record.ar_Class;
            }

            // DataValue uses the same IsObjectEqual comparison as ArLimit; these two are the only
            // properties checked this way.
            if (!AlarmModelBase.IsObjectEqual(data.DataValue, record.ar_DataValue))
            {
                data.DataValue = record.ar_DataValue;
            }

            if (data.GroupName != record.GroupName)
            {
                data.GroupName = record.GroupName;
            }

            if (data.Limit != record.Limit)
            {
                data.Limit = record.Limit;
            }

            if (data.OperatorDomain != record.OperatorDomain)
            {
                data.OperatorDomain = record.OperatorDomain;
            }

            if (data.OperatorFullName != record.OperatorFullName)
            {
                data.OperatorFullName = record.OperatorFullName;
            }

            if (data.OperatorName != record.OperatorName)
            {
                data.OperatorName = record.OperatorName;
            }

            if (data.OriginTime != record.ar_OrigTime)
            {
                data.OriginTime = record.ar_OrigTime;
            }

            if (data.OutstandingAcks != record.ar_OutstandingAcks)
            {
                data.OutstandingAcks = record.ar_OutstandingAcks;
            }

            // Pri is checked against ar_wPri, matching the mapping in GenerateAlarmData.
            if (data.Pri != record.ar_wPri)
            {
                data.Pri = record.ar_wPri;
            }

            if (data.ProviderName != record.ProviderName)
            {
                data.ProviderName = record.ProviderName;
            }

            if (data.RtnTime != record.ar_RtnTime)
            {
                data.RtnTime = record.ar_RtnTime;
            }

            if (data.State != record.ar_State)
            {
                data.State = record.ar_State;
            }

            if (data.SubTime != record.ar_SubTime)
            {
                data.SubTime = record.ar_SubTime;
            }

            if (data.TagComment != record.TagComment)
            {
                data.TagComment = record.TagComment;
            }

            if (data.Time != record.ar_Time)
            {
                data.Time = record.ar_Time;
            }

            if (data.TimeDelay != record.ar_TimeDelay)
            {
                data.TimeDelay = record.ar_TimeDelay;
            }

            if (data.Transition != record.ar_Transition)
            {
                data.Transition = record.ar_Transition;
            }

            if (data.Type != record.ar_Type)
            {
                data.Type = record.ar_Type;
            }

            if (data.UnAckDuration != record.UnAckDuration)
            {
                data.UnAckDuration = record.UnAckDuration;
            }

            if (data.UserReal1 != record.ar_UserReal1)
            {
                data.UserReal1 = record.ar_UserReal1;
            }

            if (data.UserReal2 != record.ar_UserReal2)
            {
                data.UserReal2 = record.ar_UserReal2;
            }

            if (data.UserString != record.UserString)
            {
                data.UserString = record.UserString;
            }

            if (data.Value != record.Value)
            {
                data.Value = record.Value;
            }

            if (data.Version != record.ar_wVersion)
            {
                data.Version = record.ar_wVersion;
            }

            if (data.Weight != record.ar_wWeight)
            {
                data.Weight = record.ar_wWeight;
            }

            // The same instance passed in is returned, so callers may use either the return value
            // or their own reference.
            return data;
        }

        /// <summary>
        /// Extension method for AlarmMgrDataProviderCOM.Alarmrecord class.
        /// </summary>
        /// <param name="record">
        ///  AlarmMgrDataProviderCOM.AlarmRecord instance.
        /// </param>
        /// <returns>
        ///  check if this recored is valid.
        /// </returns>
        internal static bool IsValidRecord(this AlarmMgrDataProviderCOM.AlarmRecord record)
        {
            // A record counts as valid only with a non-empty AlarmName and a non-empty ar_AlarmID;
            // a null or empty name returns false here before the ID is looked at.
            if (string.IsNullOrEmpty(record.AlarmName))
            {
                return false;
            }

            // An ar_AlarmID equal to default(Guid), which is Guid.Empty, is treated as missing, so
            // a record with a name but that ID is still rejected.
            if (record.ar_AlarmID == default(Guid))
            {
                return false;
            }

            // Both checks passed; no other field, such as priority or state, affects validity.
            return true;
        }
    }
}
