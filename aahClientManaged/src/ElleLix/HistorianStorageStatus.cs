/*
 * Holds a snapshot of connection and SF status as plain read/write properties. Each property is
 * backed by a private field, with no validation and no side effects. Every Boolean flag starts as
 * true, so a new instance reports itself connected, pending, in store-forward, with SF problems
 * and with data lost, all at once, until each field is assigned. The two space counters and
 * AreaVersion start at zero. Most SF flags come in Active and Standby pairs that are set
 * independently.
 */
using System;

namespace ElleLix
{
    public class HistorianStorageStatus
    {
        #region Public Getters and Setters
        /// <summary>
        /// Server, storage and retrieval connection are separate flags, so one can be true while
        /// another is false.
        /// </summary>
        public Boolean IsConnectedToServer
        {
            get { return isConnectedToServer; }
            set { isConnectedToServer = value; }
        }
        public Boolean IsConnectedToStorage
        {
            get { return isConnectedToStorage; }
            set { isConnectedToStorage = value; }
        }
        public Boolean IsConnectedToRetrieval
        {
            get { return isConnectedToRetrieval; }
            set { isConnectedToRetrieval = value; }
        }
        public Boolean IsConnectedToActiveSF
        {
            get { return isConnectedToActiveSF; }
            set { isConnectedToActiveSF = value; }
        }
        public Boolean IsConnectedToStandBySF
        {
            get { return isConnectedToStandBySF; }
            set { isConnectedToStandBySF = value; }
        }
        public Boolean IsInStoreForward
        {
            get { return isInStoreForward; }
            set { isInStoreForward = value; }
        }
        /// <summary>
        /// The Active and Standby problem flags are independent. Setting one never changes the
        /// other.
        /// </summary>
        public Boolean IsSFProblem_Active
        {
            get { return isSFProblem_Active; }
            set { isSFProblem_Active = value; }
        }
        public Boolean IsSFProblem_Standby
        {
            get { return isSFProblem_Standby; }
            set { isSFProblem_Standby = value; }
        }
        /// <summary>
        /// Data-lost flags start true, like the rest, so they mean nothing until a real status has
        /// been written.
        /// </summary>
        public Boolean IsSFDataLost_Active
        {
            get { return isSFDataLost_Active; }
            set { isSFDataLost_Active = value; }
        }
        public Boolean IsSFDataLost_Standby
        {
            get { return isSFDataLost_Standby; }
            set { isSFDataLost_Standby = value; }
        }
        /// <summary>
        /// These Boolean availability flags are stored apart from the UInt32 amounts below, and
        /// nothing keeps a flag consistent with its amount.
        /// </summary>
        public Boolean IsSFSpaceAvailable_Active
        {
            get { return isSFSpaceAvailable_Active; }
            set { isSFSpaceAvailable_Active = value; }
        }
        public Boolean IsSFSpaceAvailable_Standby
        {
            get { return isSFSpaceAvailable_Standby; }
            set { isSFSpaceAvailable_Standby = value; }
        }
        public Boolean IsSFBlocksForwarded
        {
            get { return isSFBlocksForwarded; }
            set { isSFBlocksForwarded = value; }
        }
        public Boolean IsSendingToServer
        {
            get { return isSendingToServer; }
            set { isSendingToServer = value; }
        }
        /// <summary>
        /// The three pending flags start true alongside the matching connected flags, so both can
        /// read true on a fresh instance.
        /// </summary>
        public Boolean IsConnectionToServerPending
        {
            get { return isConnectionToServerPending; }
            set { isConnectionToServerPending = value; }
        }
        public Boolean IsConnectionToActiveSFPending
        {
            get { return isConnectionToActiveSFPending; }
            set { isConnectionToActiveSFPending = value; }
        }
        public Boolean IsConnectionToStandBySFPending
        {
            get { return isConnectionToStandBySFPending; }
            set { isConnectionToStandBySFPending = value; }
        }
        /// <summary>
        /// Area and object hierarchy needs are tracked separately and both default to true.
        /// </summary>
        public Boolean IsInNeedOfAreaHierarchy
        {
            get { return isInNeedOfAreaHierarchy; }
            set { isInNeedOfAreaHierarchy = value; }
        }
        public Boolean IsInNeedOfObjectHierarchy
        {
            get { return isInNeedOfObjectHierarchy; }
            set { isInNeedOfObjectHierarchy = value; }
        }
        public UInt32 SFSpaceAvailable_Active
        {
            get { return sfSpaceAvailable_Active; }
            set { sfSpaceAvailable_Active = value; }
        }
        public UInt32 SFSpaceAvailable_Standby
        {
            get { return sfSpaceAvailable_Standby; }
            set { sfSpaceAvailable_Standby = value; }
        }
        /// <summary>
        /// Int64 backed by a long field, which is the same type, so values pass through unchanged.
        /// </summary>
        public Int64 AreaVersion
        {
            get { return nAreaVersion; }
            set { nAreaVersion = value; }
        }
        #endregion

        #region Private Variables

        /// <summary>
        /// Every flag field below defaults to true rather than the language default of false.
        /// </summary>
        private Boolean isConnectedToServer = true;
        private Boolean isConnectedToStorage = true;
        private Boolean isConnectedToRetrieval = true;
        private Boolean isConnectedToActiveSF = true;
        private Boolean isConnectedToStandBySF = true;
        private Boolean isInStoreForward = true;
        private Boolean isSFProblem_Active = true;
        private Boolean isSFProblem_Standby = true;
        private Boolean isSFDataLost_Active = true;
        private Boolean isSFDataLost_Standby = true;
        private Boolean isSFSpaceAvailable_Active = true;
        private Boolean isSFSpaceAvailable_Standby = true;
        private Boolean isSFBlocksForwarded = true;
        private Boolean isSendingToServer = true;
        private Boolean isConnectionToServerPending = true;
        private Boolean isConnectionToActiveSFPending = true;
        private Boolean isConnectionToStandBySFPending = true;
        private Boolean isInNeedOfAreaHierarchy = true;
        private Boolean isInNeedOfObjectHierarchy = true;
        /// <summary>
        /// These three numeric fields take the language default of zero.
        /// </summary>
        private UInt32 sfSpaceAvailable_Active;
        private UInt32 sfSpaceAvailable_Standby;
        private long nAreaVersion;
        #endregion
    }
}
