// Stand-in for the alarm manager COM provider's alarm record.
using System;
using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;

namespace AlarmMgrDataProviderCOM
{
    /// <summary>One alarm as the provider hands it out.</summary>
    public struct AlarmRecord
    {
        public string AccessName;
        public string AckComment;
        public string AckNode;
        public string AckOperatorDomain;
        public string AckOperatorFullName;
        public string AckOperatorName;
        public DateTime ar_AckTime;
        public string AlarmDescription;
        public long AlarmDuration;
        public long AlarmHandle;
        public Guid ar_AlarmID;
        public string AlarmName;
        public short ar_AlmSelected;
        public object ar_Limit;
        public string ar_Class;
        public object ar_DataValue;
        public string GroupName;
        public string Limit;
        public string OperatorDomain;
        public string OperatorFullName;
        public string OperatorName;
        public DateTime ar_OrigTime;
        public ushort ar_OutstandingAcks;
        public short ar_wPri;
        public string ProviderName;
        public DateTime ar_RtnTime;
        public AlarmState ar_State;
        public DateTime ar_SubTime;
        public string TagComment;
        public DateTime ar_Time;
        public float ar_TimeDelay;
        public AlarmTransition ar_Transition;
        public string ar_Type;
        public long UnAckDuration;
        public float ar_UserReal1;
        public float ar_UserReal2;
        public string UserString;
        public string Value;
        public ushort ar_wVersion;
        public ushort ar_wWeight;
    }
}
