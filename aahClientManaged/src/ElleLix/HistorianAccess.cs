/*
 * Wraps a native client reached through an unmanaged pointer and a numeric handle, and gives that
 * access to query objects and value lists. GetClient turns the pointer and handle into a native
 * client pointer on every call. It returns null when either is unset or the native lookup finds
 * nothing, and CreateHistorianDataValueList and BaseQuery.GetClient both rely on that. SendValues
 * reads the connection status first, then sends a value list as either non-streamed or revision
 * data, and clears the list only after a send succeeds. Both disposal paths end in ReleaseNative.
 */
using System;
using System.Runtime.InteropServices;

namespace ElleLix
{
    public partial class HistorianAccess : IDisposable
    {
        unsafe private ClientApp* ptrClient;
        private UInt32 clientHandle;
        private HISTORIANCLIENTS clientType;

        #region Public Functions
        internal unsafe HistorianClient* GetClient()
        {
            // A null pointer or a zero handle both count as "no client", so the native lookup is
            // never called with an unset pair.
            if (ptrClient == null || clientHandle == 0) return null;

            HistorianClient* ptrHClient = null;
            // The client is looked up again on each call rather than cached, so callers always get
            // whatever the native side holds for this handle now.
            ptrHClient = NativeMethods.GetHistorianClient(ptrClient, clientHandle);
            if (ptrHClient != null)
                return ptrHClient;

            return null;
        }
        private Boolean IsClientHandleExists()
        {
            return (clientHandle != 0);
        }
        private void ReleaseAll()
        {
            ReleaseNative();
        }
        public HistoryQuery CreateHistoryQuery()
        {
            return new HistoryQuery(this);
        }
        public AnalogSummaryQuery CreateAnalogSummaryQuery()
        {
            return new AnalogSummaryQuery(this);
        }
        public StateSummaryQuery CreateStateSummaryQuery()
        {
            return new StateSummaryQuery(this);
        }
        public unsafe HistorianDataValueList CreateHistorianDataValueList(HistorianDataCategory category)
        {
            // Without a live client no list can be built, and the caller gets null here instead of
            // an exception.
            if (GetClient() == null)
                return null;
            switch (category)
            {
                case HistorianDataCategory.NonStreamedOriginal:
                case HistorianDataCategory.StreamedOriginal:
                case HistorianDataCategory.StreamedEditAdd:
                case HistorianDataCategory.StreamedEditDelete:
                case HistorianDataCategory.StreamedEditAddByIndex:
                case HistorianDataCategory.StreamedEditDeleteByIndex:
                    break;
                // Any other category yields null, so callers must null-check the result even when
                // a client exists.
                default:
                    return null;
            }

            // The list is bound to the handle and to the client pointer resolved at this moment.
            return new HistorianDataValueList(category, clientHandle, GetClient());
        }
        public Boolean SendValues(HistorianDataValueList dataValueList, out HistorianAccessError error)
        {
            // The constant is just true, so the comparisons below are plain boolean tests.
            const Boolean CONST_ReConnect = true;
            error = null;

            if (dataValueList == null)
            {
                error = new HistorianAccessError(HistorianAccessError.ErrorTypeValue.CustomError,
                                                 HistorianAccessError.ErrorValue.NullPointerArgument);
                return (false);
            }

            HistorianConnectionStatus connectionStatus = null;
            // The status starts as null and is dereferenced right after this call, so this code
            // depends on GetConnectionStatus filling it in.
            GetConnectionStatus(ref connectionStatus);
            if (connectionStatus.ErrorOccurred == CONST_ReConnect)
            {
                error = connectionStatus.Error;
                return false;
            }

            // An empty list sends nothing. It reports success if the status says
            // ConnectedToServerStorage, and otherwise returns a FailedToGetConnection error.
            if (dataValueList.AreValuesAdded() == false)
            {
                if (connectionStatus.ConnectedToServerStorage == CONST_ReConnect)
                {
                    return true;
                }
                else
                {
                    error = new HistorianAccessError(HistorianAccessError.ErrorTypeValue.CustomError,
                                                   HistorianAccessError.ErrorValue.FailedToGetConnection);
                    return (false);
                }
            }
            Boolean rVal = false;
            // Non-streamed originals are sent by batch ID alone; every other accepted category
            // passes the whole list together with its category.
            if (dataValueList.GetCategory() == HistorianDataCategory.NonStreamedOriginal)
                rVal = SendNonStreamedValues(dataValueList.GetBatchID(), out error);
            else
                rVal = AddRevisionValues(dataValueList.GetCategory(), dataValueList, out error);

            // The list is cleared only on success, so values from a failed send stay in it and can
            // be sent again.
            if (rVal == true)
                dataValueList.Clear();
            return (rVal);
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean isDisposing)
        {
            // The explicit path goes through ReleaseAll and the other path calls ReleaseNative
            // directly; both reach the same native release.
            if (isDisposing)
            {
                ReleaseAll();
                return;
            }
            ReleaseNative();
        }

        public void Dispose()
        {
            Dispose(true);
            // Called after the explicit release so the garbage collector does not run finalization
            // for this object again.
            GC.SuppressFinalize(this);
        }
        #endregion
    }

    public class BaseQuery
    {
        #region Variables and Constructors & Destructors
        private HistorianAccess m_historianAccess;
        internal UInt32 queryHandle;
        internal HistorianRetrievalMode retrievalMode;
        internal HistorianVersionType dataVersion;
        internal UInt64 resolution;

        /// <summary>
        /// Starts with a zero query handle.
        /// </summary>
        internal BaseQuery(HistorianAccess histAccess)
        {
            m_historianAccess = histAccess;
            queryHandle = 0;
        }
        #endregion
        #region Private Functions

        /// <summary>
        /// Reports why no client is available. UnknownException means the query has no access
        /// object, and UnknownClient means the access object's lookup returned null.
        /// </summary>
        internal unsafe HistorianClient* GetClient(out HistorianAccessError error)
        {
            error = null;
            if (m_historianAccess == null)
            {
                error = new HistorianAccessError(HistorianAccessError.ErrorTypeValue.CustomError, HistorianAccessError.ErrorValue.UnknownException);
                return null;
            }
            HistorianClient* ptrHisClient = m_historianAccess.GetClient();
            if (ptrHisClient == null)
            {
                error = new HistorianAccessError(HistorianAccessError.ErrorTypeValue.CustomError,
                                                HistorianAccessError.ErrorValue.UnknownClient);
                return null;
            }

            return ptrHisClient;
        }
        #endregion
    }
}
