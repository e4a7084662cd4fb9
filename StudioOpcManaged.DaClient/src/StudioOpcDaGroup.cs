using System;
using System.Collections.Generic;
using System.Linq;
using Opc;
using Opc.Da;
using StudioOpcManaged.XmlClient;

#pragma warning disable 1591
namespace StudioOpcManaged.DaClient
{
    internal class StudioOpcDaGroup : IStudioOpcXmlDaGroup
    {
        #region private members

        //subscription internal object, used to monitor items, etc.
        private Opc.Da.SubscriptionState _subscriptionState;
        private Opc.Da.SubscriptionState _revisedSubscriptionState;
        private Opc.Da.Subscription _subscription;

        //Monitored items
        private StudioOpcDaItem[] _opcXMLItems;

        //Callbacks object, used to call client callbacks on data changed, complete requests, etc.
        private IStudioOpcClientCallBacks _callBacks;

        //Location on the Opc Server's Address Space, in case of refresh on activation
        private string _startingNode;
        private bool _refreshOnStartup;

        private int _failedWriteItemsCount;
        private bool _hasWriteFailed;
        private int _failedReadItemsCount;
        private bool _hasReadFailed;

        private StudioXmlWriteRequest _wreq;
        private StudioXmlReadRequest _rreq;

        private Opc.IRequest _readRequest;
        private Opc.IRequest _writeRequest;
        private int _requestHandle = 0;

        private Opc.Da.ISubscription _iSubscription;

        private bool _isDa30;

        private bool _enableWriteToArrays;

        //Transaction IDs of pending asynchronous requests
        private List<int> _lstTransactionIDs;

        private bool _hasFailed;
        #endregion

        #region public members and properties
        public int Number { get; set; }

        public bool SubscriptionChanged { get; set; }
        #endregion

        #region Creation and Initialization
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="nGroup">Group to be created</param>
        /// <param name="numItems">Number of maximum items the group can have</param>
        /// <param name="pszStartingNode">Location on the Opc Server's Address Space</param>
        /// <param name="callBacks">Callbacks object, used to call client callbacks on data changed, complete requests, etc.</param>
        public StudioOpcDaGroup(int nGroup, int numItems, bool bRefreshNodesOnStartup, string pszStartingNode, IStudioOpcClientCallBacks callBacks, string serverSpecVersion)
        {
            // DA 3.0 is detected by comparing the server's specification description string.
            _isDa30 = serverSpecVersion == Specification.COM_DA_30.Description;

            Number = nGroup;
            Dead = false;

            //Create array of monitored items
            _opcXMLItems = new StudioOpcDaItem[numItems];
            _refreshOnStartup = bRefreshNodesOnStartup;

            _startingNode = pszStartingNode;
            _callBacks = callBacks;

            //Create subscription state
            _subscriptionState = new Opc.Da.SubscriptionState();
            _subscriptionState.Active = false;
            _subscriptionState.ClientHandle = Number;
            string serverHandle = Guid.NewGuid().ToString();
            _subscriptionState.ServerHandle = serverHandle;
            // The name combines the first IPv4 address, a fresh GUID and the 1-based group number,
            // so that each run's group name is unique on the server.
            _subscriptionState.Name = GetLocalIPAddress() + "_" + serverHandle + "_Group" + (Number + 1);

            _lstTransactionIDs = new List<int>();

            _hasFailed = false;
        }

        /// <summary>
        /// Configures OPC item "nItem" in group
        /// </summary>
        /// <param name="nItemConfigLine">item row in worksheet</param>
        /// <param name="nItem">item index in group</param>
        /// <param name="pszItemPath">item to be configured</param>
        /// <param name="pszArrayIndex">Array index (valid only for array items)</param>
        /// <param name="bActive">Active (true) or inactive (false)</param>
        /// <returns>True if the item was configured successfully</returns>
        public bool SetItem(int nItemConfigLine, int nItem, string pszItemPath, string pszArrayIndex, bool bActive)
        {
            //Check index out of range
            if ((nItem >= _opcXMLItems.Length) || (nItem < 0))
            {
                Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, string.Format(Strings.FailedSetItem, nItem + 1, (Number + 1)));
                return false;
            }                        

            try
            {
                int iArrayIndex = -1;
                // An empty array index gives -1, which marks a non-array row. A non-numeric index
                // throws and the item is rejected.
                if (!String.IsNullOrEmpty(pszArrayIndex))                
                    iArrayIndex = Convert.ToInt32(pszArrayIndex);

                // A slot is created only once. On reconfiguration only the active state changes,
                // and the path and index are kept.
                if (_opcXMLItems[nItem] == null)
                {
                    _opcXMLItems[nItem] = new StudioOpcDaItem(pszItemPath, iArrayIndex, bActive, nItemConfigLine, nItem, this._startingNode);
                }
                else
                {
                    //just set Active state (was already read from Worksheet)
                    SetActive(nItem, bActive);
                }
      
                return true;
            }
            catch (System.Exception e)
            {
                Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.FailedConvertType, Number + 1, nItemConfigLine + 1, pszItemPath ?? "", pszArrayIndex ?? "", e.Message));
                return false;
            }
        }

        /// <summary>
        /// Activates or deactivates (according to bActive value) itemr "nItem"
        /// </summary>
        /// <param name="nItem">Item to be activated or deactivaed</param>
        /// <param name="bActive">Active (true) or inactive (false)</param>
        /// <returns>True if changed active state successfully</returns>
        public bool SetActive(int nItem, bool bActive)
        {
            try
            {
                if (_opcXMLItems[nItem] != null && _opcXMLItems[nItem].Active != bActive)
                {
                    if (_opcXMLItems[nItem].IsArray)
                    {
                        //Looks for the array item from array index 0, but there might be items in the worksheet that 
                        //do not appear next to each other
                        StudioOpcDaItem[] arrayRows = _opcXMLItems.Where(m => m != null && m.ItemPath == _opcXMLItems[nItem].ItemPath && !m.AddFailed).OrderBy(n => n.ArrayIndex).ToArray();

                        if (arrayRows.Length > 0)
                        {
                            //Updated active state of first array item with same name, and of this row
                            arrayRows.First().Active = bActive;
                            arrayRows.First().ActiveSpecified = true;
                            _opcXMLItems[nItem].Active = bActive;
                        }
                    }
                    else
                    {
                        _opcXMLItems[nItem].Active = bActive;

                        //If subscription has been created, must commit item activation
                        if (_subscription != null)
                            _opcXMLItems[nItem].ActiveSpecified = true;
                    }                   
                }
            }
            catch (System.Exception e)
            {
                Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.FailedSetActive, Number + 1, _opcXMLItems[nItem].ItemConfigLine + 1, _opcXMLItems[nItem].ItemPath, e.Message));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets subscription values for this group
        /// </summary>
        /// <param name="enable">Group active (true) or inactive (false)</param>
        /// <param name="publishRate">Group update rate</param>
        /// <param name="groupChanged">Activation state of the rest of the groups</param>
        /// <param name="percentDeadband">Percentage deadband</param>
        /// <returns></returns>
        public bool SetSubscription(bool enable, uint publishRate, bool groupChanged, float percentDeadband)
        {
            try
            {
                // While other groups are changing, this group only raises SubscriptionChanged and
                // leaves its stored state as it was.
                if (!groupChanged)
                {
                    _subscriptionState.Active = enable;
                    _subscriptionState.UpdateRate = (int)publishRate;
                    _subscriptionState.Deadband = percentDeadband;
                }
                else
                {
                    SubscriptionChanged = true;
                }
                
            }
            catch (System.Exception e)
            {
                Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.FailedSetSubscription, Number + 1, e.Message));
                return false;
            }
            return true;
        }
        #endregion
        #region Client Interface
        /// <summary>
        /// Enables creation of subscription and monitors items
        /// </summary>
        public bool Enable { get; set; }

        /// <summary>
        /// Subscription is enabled (true) -or- disabled (false)
        /// </summary>
        public bool SubscriptionEnabled
        {
            get
            {
                return _subscriptionState.Active;
            }
        }

        /// <summary>
        /// Update rate subscription being used by the Opc Server
        /// </summary>
        public int SubscriptionUpdateRate
        {
            get
            {
                return _subscriptionState.UpdateRate;
            }
        }

        /// <summary>
        /// Check if the group should no longer operate
        /// </summary>
        public bool Dead { get; set; }
        #endregion

        #region Opc Client Methods
        /// <summary>
        /// Creates subscription and active items in Opc Server
        /// </summary>
        /// <param name="server">Opc Server object</param>
        public void UpdateSubscription(object server)
        {            
            try
            {
                if (Dead)
                    return;

                //If server isn't connected, nothing to do, check again in next "pool"
                if (server == null)
                    return;

                if (server.GetType() != typeof(Opc.Da.Server))
                    return;
                
                // After any failure, pending requests are cancelled and the subscription is torn
                // down first. The null check below then recreates it on this same pass.
                if (_hasFailed)
                {
                    Trace(TraceOption.DO_TO_FILE, TraceVerbosity.MAX_VERBOSITY, string.Format(Strings.GroupRecreated, (Number + 1)));                  
                    CancelRequests();
                    CancelSubscription(server);
                }

                //If subscription is already created, nothing to do
                if (_subscription == null)
                    CreateSubscription((Opc.Da.Server)server);

                if (_subscription == null)
                    return;

                bool subscriptionChanged;
                //"subscriptionChanged" is accessed in multiple threads, must lock
                lock (this)
                {
                    subscriptionChanged = SubscriptionChanged;
                    SubscriptionChanged = false;
                }

                if (subscriptionChanged)
                {
                    // Only the Active bit is modified. If the server revises the update rate or
                    // deadband, that is traced and not retried.
                    _revisedSubscriptionState = _subscription.ModifyState((int)StateMask.Active, _subscriptionState);
                    if (_revisedSubscriptionState.UpdateRate != _subscriptionState.UpdateRate)
                        Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.UnsupportedUpdateRate, Number + 1, _revisedSubscriptionState.UpdateRate));

                    if (_revisedSubscriptionState.Deadband != _subscriptionState.Deadband)
                        Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.UnsupportedDeadband, Number + 1, _revisedSubscriptionState.Deadband));

                    SubscriptionChanged = false;
                }
               
               
            }
            catch (System.Exception e)
            {
                Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.FailedUpdateSubscription, Number + 1, e.Message));
                SetFailed();
            }
        }

        /// <summary>
        /// Commit item activation in Opc server, according to updates
        /// to item active states
        /// </summary>
        public void CommitItemActivation()
        {
            try
            {
                if (_subscription == null)
                    return;

                // Only items whose activation changed and that are present in the subscription by
                // client handle are sent. Items added as array duplicates are excluded through
                // AddFailed.
                Item[] items = _opcXMLItems
                              .Where(item => item != null && !item.AddFailed && item.ActiveSpecified && Array.Find(_subscription.Items, it=> GetItemID(it) == item.ItemIndex) != null)
                              .Select(item => item.ToItem(0))
                              .ToArray();

                if (items.Length == 0)
                    return;

                Opc.Da.ItemResult[] results = _subscription.ModifyItems((int)(StateMask.Active), items);
               
                //Report any errors
                for (int i = 0; i < results.Length; i++)
                {
                    int itemIndex = GetItemID(results[i]);
                    if (itemIndex == -1)
                    {
                        Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.InvalidItemHandle, (Number + 1)));
                        continue;
                    }

                    if (results[i].ResultID != Opc.ResultID.S_OK)
                        Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.FailedModifyItem, _opcXMLItems[itemIndex].ItemConfigLine + 1, Number + 1, _opcXMLItems[itemIndex].ItemPath, GetErrorMsg(results[i].ResultID)));

                    if (_opcXMLItems[itemIndex].Active != results[i].Active)
                        Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.FailedSetActiveState, Number + 1, _opcXMLItems[itemIndex].ItemConfigLine + 1, _opcXMLItems[itemIndex].ItemPath));               
                   
                    //Mark that item activation has been commited
                    _opcXMLItems[itemIndex].ActiveSpecified = false;
                }
            }
            catch (System.Exception e)
            {
                Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.FailedCommitItemActivation, (Number + 1), e.Message));
                SetFailed();
            }         
        }

        /// <summary>
        /// Cancel subscription to OPc server, deletes subscription
        /// </summary>
        /// <param name="server">Opc server object</param>
        /// <returns>True if subscription cancelled successfully</returns>
        public bool CancelSubscription(object server)
        {
            try
            {               
                if (server == null ||  _subscription == null)
                    return false;

                if (server.GetType() != typeof(Opc.Da.Server))
                    return false;

                //Remove individually added items
                if (_subscription.Items.Length > 0)
                {
                    Trace(TraceOption.DO_TO_FILE, TraceVerbosity.MAX_VERBOSITY, String.Format(Strings.RemovingItems, Number + 1));
                    // Items are removed before the subscription is cancelled. Per-item failures
                    // are traced but do not stop cancellation.
                    IdentifiedResult[] removeResults = _subscription.RemoveItems(_subscription.Items);
                    for (int i = 0; i < removeResults.Length; i++)
                    {
                        if (removeResults[i].ResultID != Opc.ResultID.S_OK)
                        {
                            int itemIndex = GetItemID(removeResults[i]);
                            if (itemIndex == -1)
                            {
                                Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.InvalidItemHandle, (Number + 1)));
                                continue;
                            }
                            string s = String.Format(Strings.FailedRemoveItem, _opcXMLItems[itemIndex].ItemConfigLine + 1, Number + 1, _opcXMLItems[itemIndex].ItemPath, GetErrorMsg(removeResults[i].ResultID));
                            Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, s);
                        }
                    }
                    Trace(TraceOption.DO_TO_FILE, TraceVerbosity.MAX_VERBOSITY, String.Format(Strings.RemovedItems, Number + 1));
                }                
            }
            catch (System.Exception e)
            {
                
                Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.FailedRemoveItems, Number + 1, e.Message));
                // Any failure still disposes, so _subscription is null afterwards and the next
                // update recreates it.
                Dispose();
                return false;
            }

            try
            {
                //Deletes subscription
                ((Opc.Da.Server)server).CancelSubscription(_iSubscription);
                ((IDisposable)_iSubscription).Dispose();
                _iSubscription = null;
            }
            catch (System.Exception e)
            {
                Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.FailedToCancelSubscription, Number + 1, e.Message));
                Dispose();
                return false;
            }
            Dispose();
            return true;
        }

        #region private helpers for UpdateSubscription
        /// <summary>
        /// Creates subscription in Opc server
        /// </summary>
        /// <param name="server">Opc server object</param>
        private void CreateSubscription(Opc.Da.Server server)
        {
            try
            {
                Trace(TraceOption.DO_TO_FILE, TraceVerbosity.MAX_VERBOSITY, string.Format(Strings.CreatingSubscription, (Number + 1)));

                _iSubscription = server.CreateSubscription(_subscriptionState);
                
                _subscription = new Subscription(server, _iSubscription);               
                
                _subscription.DataChanged += this.OnDataChange;
                
                _subscription.SetResultFilters((int)ResultFilter.All);

                Trace(TraceOption.DO_TO_FILE, TraceVerbosity.MAX_VERBOSITY, string.Format(Strings.CreatedSubscription, (Number + 1)));
                _hasFailed = false;
                //Adds items in this group to subscription
                CreateMonitorItems();
            }
            catch (System.Exception e)
            {
                Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.FailedCreateSubscription, (Number + 1), e.Message));
                SetFailed();
            }
        }

        /// <summary>
        /// Activates items in subscription
        /// </summary>
        private void CreateMonitorItems()
        {
            try
            {
                //Nothing to do if no items
                if (_opcXMLItems.Length == 0)
                    return; 

                //Unconfigured worksheet lines are replaced by failed placeholder items
                for (int index = 0; index < _opcXMLItems.Length; index++)
                {
                    if (_opcXMLItems[index] == null)
                    {
                        Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.FailedAddGroup, Number + 1, String.Format(Strings.EmptyWorksheetLine, Number + 1, index + 1)));
                        // A null slot is replaced by a failed placeholder with an empty path.
                        // Every later loop can then dereference items without a null check, and
                        // the host gets a bad-quality value for that row.
                        _opcXMLItems[index] = new StudioOpcDaItem("", 0, false, 0, index, "");
                        _opcXMLItems[index].AddFailed = true;

                        OpcValue emptyValue = new OpcValue();
                        emptyValue.StatusCode = (uint)qualityBits.bad;
                        emptyValue.TimeStamp = DateTime.Now;
                        _callBacks.OnDataChange(Number, index, emptyValue, false, "");
                    }
                }

                Trace(TraceOption.DO_TO_FILE, TraceVerbosity.MAX_VERBOSITY, String.Format(Strings.AddingItems, (Number + 1)));

                List<Opc.Da.Item> opcDAItemsToAdd = new List<Opc.Da.Item>();

                // Server handles are assigned in add order, starting at 1, on each subscription
                // creation.
                int serverHandle = 1;
                Opc.Da.Item item = null;
                foreach (StudioOpcDaItem opcDAItem in _opcXMLItems)
                {
                    //Do not monitor failed or unused items
                    //Each different item must be monitored only once
                    if (opcDAItem.ItemPath.Length > 0 && !opcDAItem.AddFailed)
                    {
                        if (!opcDAItem.IsArray)
                        {
                            opcDAItem.ServerHandle = serverHandle++;
                            item = opcDAItem.ToItem(0);
                            item.ActiveSpecified = true;
                            opcDAItemsToAdd.Add(item);
                        }
                        else
                        {
                            //Array item: added only once, covering all indexes
                            if (opcDAItemsToAdd.Exists(x => (x.ItemName == opcDAItem.ItemPath)))
                            {
                                opcDAItem.AddFailed = !opcDAItemsToAdd.Exists(x => GetItemID(x) == opcDAItem.ItemIndex);
                            }
                            else
                            {
                                //Gets actual array item that will be monitored
                                List<StudioOpcDaItem> itemArray = _opcXMLItems.Where((StudioOpcDaItem a) => a.ItemPath == opcDAItem.ItemPath).ToList();
                                // The lowest-index row becomes the monitored item. ArraySize is
                                // set to the number of worksheet rows for that path, not to the
                                // server's array length.
                                StudioOpcDaItem monitoredItem = itemArray.OrderBy(n => n.ArrayIndex).First();
                                monitoredItem.ArraySize = itemArray.Count();

                                monitoredItem.ServerHandle = serverHandle++;
                                item = monitoredItem.ToItem(0);
                                //Add only once: non-partial updates, active items
                                item.ActiveSpecified = true;
                                opcDAItemsToAdd.Add(item);
                                opcDAItem.AddFailed = opcDAItem != monitoredItem;
                            }
                        }
                    }                    
                }

                int iItemsAdded = 0;
                Opc.Da.ItemResult[] results = null;

              
                if (opcDAItemsToAdd.Count > 0)
                {
                    results = _subscription.AddItems(opcDAItemsToAdd.ToArray());

                    //Check which items failed, flag them as invalid, set it as not active
                    for (int i = 0; i < results.Length; i++)
                    {
                        int itemIndex = GetItemID(results[i]);
                        if (itemIndex == -1)
                        {
                            Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.InvalidItemHandle, (Number + 1)));
                            continue;
                        }
                        if (results[i].ResultID != Opc.ResultID.S_OK)
                        {
                            OpcValue value = new OpcValue();
                            value.StatusCode = (uint)qualityBits.bad;
                            value.TimeStamp = DateTime.Now;
                            _callBacks.OnDataChange(Number, itemIndex, value, false, _opcXMLItems[itemIndex].ItemPath);

                            Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.FailedAddItem, _opcXMLItems[itemIndex].ItemConfigLine + 1, Number + 1, _opcXMLItems[itemIndex].ItemPath, GetErrorMsg(results[i].ResultID)));
                            _opcXMLItems[itemIndex].AddFailed = true;
                        }
                        else
                        {
                            iItemsAdded++;
                        }
                    }

                    // With refresh on startup, a synchronous read of every subscribed item reports
                    // initial values before the first data change arrives.
                    if (_refreshOnStartup)
                    {
                        Opc.Da.ItemValueResult[] vres = this._subscription.Read(this._subscription.Items);
                        this.CompleteRead(vres);
                    }
                }

                if (results != null && iItemsAdded > 0)
                {
                    Trace(TraceOption.DO_TO_FILE, TraceVerbosity.MAX_VERBOSITY, String.Format(Strings.AddedItems, Number + 1, iItemsAdded));
                }
                else
                {
                    Trace(TraceOption.DO_TO_FILE, TraceVerbosity.MAX_VERBOSITY, String.Format(Strings.NoItemsAdded, Number + 1));
                }

				// This is always called, even with zero items added, so the host knows the add
				// phase finished.
				_callBacks.OnCompleteAddItems(Number, iItemsAdded);
                
            }
            catch (System.Exception e)
            {
                Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.FailedCreateMonitorItems, Number + 1, e.Message));
                SetFailed();
            }
        }
        #endregion

        #endregion
        #region Subscription Pool logic

        /// <summary>
        /// Sets the flag to inform that an error has ocurred
        /// </summary>
        private void SetFailed()
        {
            _hasFailed = true;
        }

        public bool NeedSubscriptionPool
        {
            get
            {
                return false;
            }
        }

        public void ComputeNextPool()
        {
        }

        public void OnSubscriptionData(xmldanet.xmlda.ItemValue itemValue)
        {
        }
        #endregion

        #region CancelRequests
        public void CancelRequests()
        {
            // Waiters are released with status -2 before the server-side cancel. A blocked host
            // call therefore returns even if the cancel throws.
            lock (this)
            {
                //Write operation pending must be cancelled
                try
                {
                    //free the write request (WriteItemValues is waiting un WriteRequestPending.Completed.WaitOne(), if
                    //the request was still pending)
                    if (this.WriteRequestPending != null)
                    {
                        this.WriteRequestPending.Status = new StudioXmlStatus(-2, Strings.WriteRequestCancelled);
                        this.WriteRequestPending.Completed.Set();
                        this.WriteRequestPending = null;
                    }
                    if (this._writeRequest != null)
                    {
                        _subscription.Cancel(_writeRequest, this.CancelResult);
                    }

                    //free the read request (ReadItemValues is waiting un ReadRequestPending.Completed.WaitOne(), if
                    //the request was still pending)
                    if (this.ReadRequestPending != null)
                    {
                        this.ReadRequestPending.Status = new StudioXmlStatus(-2, Strings.ReadRequestCancelled);
                        this.ReadRequestPending.Completed.Set();
                        this.ReadRequestPending = null;
                    }
                    if (this._readRequest != null)
                    {
                        _subscription.Cancel(_readRequest, this.CancelResult);
                    }                    
                }
                catch (Exception e)
                {
                    Trace(TraceOption.DO_NOT_TRACE, TraceVerbosity.NO_VERBOSITY, string.Format(Strings.FailedToCancelOngoingRequests, Number + 1, e.Message));
                }
            }
        }
        #endregion
        #region Dispose
        public void Dispose()
        {
            try
            {
                // Dispose subscription
                if ( _subscription.Server.IsConnected )
                    _subscription.Dispose();
                
            }
            catch (Exception e)
            {
                Trace(TraceOption.DO_NOT_TRACE, TraceVerbosity.NO_VERBOSITY, string.Format(Strings.FailedToDisposeSubscription, Number + 1, e.Message));
            }
            finally
            {
                _subscription = null;
            }
        }
        #endregion
        #region Asynchronous notification handlers (Opc callbacks)
        /// <summary>
        /// Completion handler for cancelled requests
        /// </summary>
        /// <param name="requestHandle">application defined handle of the cancelled request</param>
        private void CancelResult(Object requestHandle)
        {
            requestHandle = null;
        }
        #endregion
        #region Read methods

        /// <summary>
        /// The server time is accepted only on the same calendar date with less than 2 hours
        /// difference by hour field. Example: 10:59 and 12:00 differ by 2 and fail.
        /// </summary>
        private bool validateServerTime(DateTime serverTime)
        {
            DateTime date = DateTime.Now;
            if (date.Date == serverTime.Date)
            {
                return Math.Abs(DateTime.Now.Hour - serverTime.Hour) < 2;
            }
            return false;
        }

        /// <summary>
        /// Performs a variable number of synchronous read  requests to OPC server, according to the configuration defined in Worksheet Array Handling cell
        /// </summary>
        /// <param name="server">Opc server object</param>
        public void PerformReadRequest(object server)
        {
            //If server isn't connected, nothing will happen, but the request 
            //must be completed, to avoid blocking operations
            try
            {
                if (Dead)
                    return;

                if (server.GetType() != typeof(Opc.Da.Server))
                    return;

                if (ReadRequestPending == null)
                    return;

                if (_opcXMLItems.Length == 0)
                    return;

                // Batch count is the item total divided by MaxItemsPerRead, plus one for a
                // remainder. Example: 25 items at 10 per read gives 2 full batches plus 1, so 3
                // reads. A zero limit gives one read of all items.
                int iNumReads = ReadRequestPending.MaxItemsPerRead > 0 ? _opcXMLItems.Length / ReadRequestPending.MaxItemsPerRead : 1;
                if (ReadRequestPending.MaxItemsPerRead > 0 && (_opcXMLItems.Length % ReadRequestPending.MaxItemsPerRead) != 0)
                    iNumReads++;

                for (int i = 0; i < iNumReads; i++)
                {
                    int startIndex = i * ReadRequestPending.MaxItemsPerRead;
                    // "endIndex" is exclusive, not a length. Example: batch 2 of 25
                    // items at 10 per read gives startIndex 20 and end 30, clamped below to 25.
                    int endIndex = ReadRequestPending.MaxItemsPerRead > 0 ? startIndex + ReadRequestPending.MaxItemsPerRead : _opcXMLItems.Length;

                    if (endIndex > _opcXMLItems.Length)
                        endIndex = _opcXMLItems.Length;

                    // Each batch is issued with the same MaxAging and Async flag taken from the
                    // pending request.
                    Read((Opc.Da.Server)server, startIndex, endIndex, ReadRequestPending.MaxAging, ReadRequestPending.Async);
                }
            }
            catch (Exception e)
            {
                 if (!Dead)
                    _callBacks.OnUpdateStatus(Number, StatusType.readStatus, new StudioXmlStatus(0, String.Format(Strings.ReadErrorStatus)));

                Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.FailedPerformRead, Number + 1, e.Message));
            }
            finally
            {
                // The pending read is always signalled and cleared, even on early return or
                // exception. The host thread waiting on Completed would otherwise block forever.
                if (this.ReadRequestPending != null)
                {
                    this.ReadRequestPending.Completed.Set();
                    this.ReadRequestPending = null;
                }
            }
        }

        /// <summary>
        /// Read request made by the Editor/Runtime so that it must be performed
        ///  by OPC
        /// </summary>
        public StudioXmlReadRequest ReadRequestPending
        {
            get
            {
                lock (this)
                {
                    return this._rreq;
                }
            }
            set
            {
                lock (this)
                {
                    this._rreq = value;
                }
            }
        }
        
        /// <summary>
        /// Reads the items from "startIndex" till "endIndex"
        /// </summary>
        /// <param name="server">Opc Server object</param>
        /// <param name="startIndex">Starting item for OPC read operation</param>
        /// <param name="endIndex">Ending item (exclusive) for OPC read operation</param>
        /// <param name="nMaxAging">Maximum age of the values read</param>
        /// <param name="bAsync">Asynchronous (true) or synchronous (false) read operation</param>
        /// <returns>True if there are items to be read</returns>
        private bool Read(Opc.Da.Server server, int startIndex, int endIndex, int nMaxAging, bool bAsync)
        {
            try
            {
                if (Dead)
                    return false;

                //Get all items in the list to be read
                List<Item> items = new List<Item>();
                for (int i = startIndex; i < endIndex; i++)
                { 
                    if(this._opcXMLItems[i] != null && !this._opcXMLItems[i].AddFailed)
                    {
                        Item item = Array.Find(this._subscription.Items, it=> GetItemID(it) == i);
                        item.MaxAge = nMaxAging;
                        item.MaxAgeSpecified = true;
                        
                        items.Add(item);
                    }
                }
                
                //Perform asynchronous reads
                if (bAsync)
                {
                    // The request handle cycles through 0..101: once it passes 100 it wraps to 0.
                    // Each handle is recorded so the completion callback can reject unknown
                    // transactions.
                    _requestHandle = _requestHandle > 100 ? 0 : _requestHandle + 1;
                    _lstTransactionIDs.Add(_requestHandle);

                    IdentifiedResult[] results = _subscription.Read(items.ToArray(), _requestHandle, this.ReadResult, out this._readRequest);
                    for (int iRes = 0; iRes < results.Count(); iRes++)
                    {
                        int itemIndex = GetItemID(results[iRes]);
                        if (itemIndex == -1)
                        {
                            Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.InvalidItemHandle, (Number + 1)));
                            continue;
                        }

                        if (results[iRes].ResultID != Opc.ResultID.S_OK)
                            Trace(TraceOption.DO_TO_DEBUG, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.FailedReadItem, (Number + 1), _opcXMLItems[itemIndex].ItemConfigLine, _opcXMLItems[itemIndex].ItemPath, GetErrorMsg(results[iRes].ResultID)));
                    }
                }
                else //synchronously
                {
                    ItemValueResult[] values = _subscription.Read(items.ToArray());
                    CompleteRead(values);
                }
                return true;
            }
            catch (System.Exception e)
            {
                Trace(TraceOption.DO_TO_DEBUG, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.FailedRead, Number + 1, e.Message));
                SetFailed();
                return false;
            }

        }

        /// <summary>
        /// Asynchronous notification handler from OpcServer.ReadAsync
        /// </summary>
        /// <param name="results"></param>
        private void ReadResult(object requestHandle, Opc.Da.ItemValueResult[] results)
        {
            //results must be handled as a "read request"
            try
            {
                // Completions whose integer handle was never issued, or was already consumed, are
                // dropped. A valid handle is removed only after CompleteRead has run.
                if ((requestHandle.GetType() == typeof(int) && !_lstTransactionIDs.Contains((int)requestHandle)))
                {
                    Trace(TraceOption.DO_TO_DEBUG, TraceVerbosity.NO_VERBOSITY, string.Format(Strings.InvalidReadTransactionID, Number));
                    return;
                }

                CompleteRead(results);
                _lstTransactionIDs.Remove((int)requestHandle);
            }
            catch (System.Exception e)
            {
                Trace(TraceOption.DO_TO_DEBUG, TraceVerbosity.NO_VERBOSITY, e.Message);
            }
        }

        /// <summary>
        /// Informs Kernel (callback) of read result
        /// </summary>
        /// <param name="results">results of read operation</param>
        private void CompleteRead(Opc.Da.ItemValueResult[] results)
        {
            //can't inform if deleted
            try
            {
                if (Dead)
                    return;
                //informs about individual read results
                if (_callBacks != null && results != null)
                {
                    foreach (Opc.Da.ItemValueResult res in results)
                    {
                        int itemIndex = GetItemID(res);
                        if (itemIndex == -1) 
                        {
                            Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.InvalidItemHandle, (Number + 1)));
                            continue;
                        }
                        //Read from server== Data Changed. Item can't be set active == bad quality    
                        if (res.ResultID != Opc.ResultID.S_OK)
                        {
                            Trace(TraceOption.DO_TO_DEBUG, TraceVerbosity.NO_VERBOSITY, 
                                string.Format(Strings.FailedReadItem, (Number + 1), _opcXMLItems[itemIndex].ItemConfigLine, _opcXMLItems[itemIndex].ItemPath, GetErrorMsg(res.ResultID)));
                            _hasReadFailed = true;
                            _failedReadItemsCount++;
                            continue;
                        }
                        else
                        {

                            Trace(TraceOption.DO_TO_DEBUG, TraceVerbosity.MAX_VERBOSITY, 
                                String.Format(Strings.ReadItem, (Number + 1), _opcXMLItems[itemIndex].ItemConfigLine + 1, _opcXMLItems[itemIndex].ItemPath, GetErrorMsg(res.ResultID)));
                        }

                        AssertValue(itemIndex, res, false);
                        ChangeItemValue(itemIndex, res, true);
                    }
                }

                UpdateReadStatus(results);
            }
            catch (System.Exception e)
            {
                Trace(TraceOption.DO_TO_DEBUG, TraceVerbosity.NO_VERBOSITY, string.Format(Strings.FailedCompleteRead, (Number + 1), e.Message));
            }

        }

        /// <summary>
        /// Informs OPC Client Driver about the results of the read operation
        /// </summary>
        /// <param name="results">Item value result</param>
        private void UpdateReadStatus(Opc.Da.ItemValueResult[] results)
        {
            if (Dead)
                return;

            IStudioOpcStatus status;
            if(results == null)
            {
                //Server Status
                status = new StudioXmlStatus((int)NodeState.Failure, String.Format(Strings.ReadErrorStatus));
            }
            else if (_hasReadFailed)
            {
                //Server Status or akin: read from items
                if (results.Length > _failedReadItemsCount)
                {
                    status = new StudioXmlStatus((int)NodeState.FailureOneItem, String.Format(Strings.ReadStatusFailedToOneItem, _failedReadItemsCount));
                }
                else
                {
                    //Server Status or akin: read from none items
                    status = new StudioXmlStatus((int)NodeState.Failure, String.Format(Strings.ReadStatusFailedToAllItems));
                }
                //reset values
                _hasReadFailed = false;
                _failedReadItemsCount = 0;
            }
            else //Server Status or akin: read success
            {
                status = new StudioXmlStatus((int)NodeState.Success, String.Format(Strings.ReadCompletedStatus));
            }
            Trace(TraceOption.DO_TO_DEBUG, TraceVerbosity.MAX_VERBOSITY, String.Format(Strings.ReadCompleted, Number + 1, status.Description));
            _callBacks.OnUpdateStatus(Number, StatusType.readStatus, status);

            _callBacks.OnCompleteRead(Number);
        }
        #endregion
        #region Data Change Notification
        private void OnDataChange(object subscriptionHandle, object requestHandle, Opc.Da.ItemValueResult[] values)
        {
            int itemIndex = 0;
            try
            {
                if (Dead)
                    return;

                // Data change notifications here must carry request handle 0 (or none). A non-zero
                // integer handle is treated as a stray transaction and the whole batch is ignored.
                if (requestHandle != null && requestHandle.GetType() == typeof(int) && (int)requestHandle != 0)
                {
                    Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.InvalidDataChangeTransactionID, Number));
                    return;
                }

                // This comparison is between object references, because both sides are typed as
                // object. A boxed handle only matches when it is the same instance.
                if (subscriptionHandle != _subscription.ClientHandle)
                {
                    Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.InvalidSubscriptionHandle, Number));
                    return;
                }

                foreach (Opc.Da.ItemValueResult res in values)
                {
                    itemIndex = GetItemID(res);
                    if (itemIndex == -1)
                    {
                        Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.InvalidItemHandle, (Number + 1)));
                        continue;
                    }

                    AssertDataChange(itemIndex, res);
                    ChangeItemValue(itemIndex, res, true);
                }
            }
            catch (System.Exception e)
            {
                Trace(TraceOption.DO_TO_DEBUG, TraceVerbosity.NO_VERBOSITY, string.Format(Strings.FailedDataChange, (Number + 1), e.Message));
                SetFailed();
            }
        }

        /// <summary>
        /// Informs that the value received after a OnDataChange event was invalid
        /// </summary>
        /// <param name="itemIndex">Item that received value</param>
        /// <param name="resVal">value received</param>
        private void AssertDataChange(int itemIndex, Opc.Da.ItemValueResult resVal)
        {
            AssertValue(itemIndex, resVal, true);
            if (resVal.ResultID != Opc.ResultID.S_OK)
            {
                Trace(TraceOption.DO_TO_DEBUG, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.FailedDataChange, (Number + 1), _subscription.Server.GetErrorText(null, resVal.ResultID)));
                resVal.Quality = Quality.Bad;
            }
        }

        /// <summary>
        /// Inform that value of an item was invalid
        /// </summary>
        /// <param name="itemIndex">Item that contains value</param>
        /// <param name="res">Value</param>
        private void AssertValue(int itemIndex, Opc.Da.ItemValueResult res, bool isDataChangeCallback)
        {
            AssertValueQuality(itemIndex, res, isDataChangeCallback);
            AssertValueType(itemIndex, res, isDataChangeCallback);
        }

        private void AssertValueType(int index, Opc.Da.ItemValueResult res, bool isDataChangeCallback)
        {
            //ignore item types
            if (_opcXMLItems[index] == null)
                return;

            if (_opcXMLItems[index].Value != null && _opcXMLItems[index].DataType != res.Value.GetType())
            {
                //if there's a data type mismatch, can't let through
                Trace(isDataChangeCallback ? TraceOption.DO_TO_FILE : TraceOption.DO_TO_DEBUG, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.ItemReceivedValueInvalidType, (Number + 1), _opcXMLItems[index].ItemConfigLine + 1, _opcXMLItems[index].ItemPath));
                res.Quality = Quality.Bad;
            }
        }

        private void AssertValueQuality(int itemIndex, Opc.Da.ItemValueResult resVal, bool isDataChangeCallback)
        {
            if (resVal.Quality == Quality.Bad)
                Trace(isDataChangeCallback ? TraceOption.DO_TO_FILE : TraceOption.DO_TO_DEBUG, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.ItemReceivedValueBadQuality, Number + 1, _opcXMLItems[itemIndex].ItemConfigLine + 1, _opcXMLItems[itemIndex].ItemPath));
        }


        /// <summary>
        /// changes the in-memory item value object
        /// </summary>
        /// <param name="itemIndex">Index of the item that received the value</param>
        private void ChangeItemValue(int itemIndex, Opc.Da.ItemValueResult resVal, bool isDataChangeCallback)
        {
            if (Dead)
                return;

            OpcValue value = new OpcValue();
            if (_opcXMLItems[itemIndex] == null)
                return;

            StudioOpcDaItem item = _opcXMLItems[itemIndex];
            value = new OpcValue();
            value.StatusCode = (uint)resVal.Quality.QualityBits;
            value.TimeStamp = resVal.Timestamp;
            
            // The cached data type follows the type of the last received value. Writes later
            // convert user input to this type.
            UpdateDataType(itemIndex, resVal.Value);

            if (item.IsArray) 
            {
                System.Array arrayValue = resVal.Value as System.Array;
                //Check if the server is sending the correct item data type, should be an array
                if (arrayValue == null)
                {
                    Trace(TraceOption.DO_TO_FILE, TraceVerbosity.MIN_VERBOSITY, String.Format(Strings.ReadArrayError, Number + 1, itemIndex + 1));
                    value.Value = resVal.Value;
                }
                //Check if the size of the array sent is big enough, if not, report
                else if (arrayValue.Length <= item.ArrayIndex)
                {
                    Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.ReadItemArray, Number + 1, itemIndex + 1, arrayValue.Length));
                }
                else
                {
                    //Block containing the array
                    //If more than one array index being monitored, client must setup each array object individually
                    //AND handle them internally
                    StudioOpcDaItem[] arrayRows = _opcXMLItems.Where(m => m.ItemPath == _opcXMLItems[itemIndex].ItemPath).ToArray().OrderBy(n => n.ArrayIndex).ToArray();
                    for (int iArr = 0; iArr < arrayRows.Length; iArr++)
                    {
                        value.Value = arrayValue.GetValue(arrayRows[iArr].ArrayIndex);
                        _callBacks.OnDataChange(Number, arrayRows[iArr].ItemIndex, value, isDataChangeCallback, (arrayRows[iArr]).ItemPath);
                    }

                    return;
                }
            }
            else
            {
                value.Value = resVal.Value;
            }

            _callBacks.OnDataChange(Number, itemIndex, value, isDataChangeCallback, item.ItemPath);
        }

        /// <summary>
        /// Updates the data types of the variables this group contains
        /// </summary>
        /// <param name="results">Read request values</param>
        /// <returns>True if values updated successfully</returns>
        private bool UpdateOpcDaItemValues(int index, Opc.Da.ItemValueResult res)
        {
            return UpdateOpcDaItemValues(index, res.Value);
        }

        /// <summary>
        /// Updates the data type of the variable on index i of _opcXMLItems
        /// </summary>
        /// <param name="item">Item from OPC Server</param>
        /// <param name="results">Value read</param>
        /// <returns>True if data type updated successfully</returns>
        private bool UpdateOpcDaItemValues(int itemIndex, object value)
        {
            if (_opcXMLItems[itemIndex] == null)
                return false;
                

            _opcXMLItems[itemIndex].Value = value;
            UpdateDataType(itemIndex, value);
            return true;
        }

        /// <summary>
        /// Updates the data type of an item, according to the value received
        /// </summary>
        /// <param name="index">Index of Item that updated value</param>
        /// <param name="value">Received value</param>
        private void UpdateDataType(int index, object value)
        {
            if (_opcXMLItems[index] == null || value == null)
                return;

            _opcXMLItems[index].DataType = value.GetType();
        }
        #endregion
        #region Write methods
        /// <summary>
        /// Performs a variable number of synchronous write  requests to OPC server, according to the configuration defined in Worksheet Array Handling cell
        /// </summary>
        /// <param name="server">Opc server object</param>
        public void PerformWriteRequest(object server)
        {
            //If server isn't connected, nothing will happen, but the request 
            //must be completed, to avoid blocking operations
            try
            {
                if (Dead) //initiated by WriteItemValues or by 
                    return;

                if (server.GetType() != typeof(Opc.Da.Server))
                    return;

                if (this.WriteRequestPending == null)
                    return;

                if (_opcXMLItems.Length == 0)
                    return;

                //Number of Writes to be performed
                int iNumWrites = WriteRequestPending.MaxItemsPerWrite > 0 ? WriteRequestPending.values.Length / WriteRequestPending.MaxItemsPerWrite : 1;
                if (WriteRequestPending.MaxItemsPerWrite > 0 && (WriteRequestPending.values.Length % WriteRequestPending.MaxItemsPerWrite) != 0)
                    iNumWrites++;

                // A single-item request is always sent as one write, whatever the batch arithmetic
                // gives.
                if (WriteRequestPending.items.Length == 1)
                    iNumWrites = 1;

                //Perform each write operation
                for (int i = 0; i < iNumWrites; i++)
                {
                    int startIndex = i * WriteRequestPending.MaxItemsPerWrite;
                    int endIndex = WriteRequestPending.MaxItemsPerWrite > 0 ? startIndex + WriteRequestPending.MaxItemsPerWrite : WriteRequestPending.values.Length;

                    // The end index is clamped to the value count, so the last batch may be
                    // shorter than MaxItemsPerWrite.
                    if (endIndex > WriteRequestPending.values.Length)
                        endIndex = WriteRequestPending.values.Length;

                    Write((Opc.Da.Server)server, startIndex, endIndex, WriteRequestPending.values, WriteRequestPending.items, WriteRequestPending.Async);
                }
            }
            catch (Exception e)
            {
                Trace(TraceOption.DO_TO_FILE_AND_DEBUG, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.FailedPerformWrite, Number + 1, e.Message));
            }
            finally
            {
                // The pending write is always released in finally, matching the read path, so the
                // waiting caller wakes on both success and failure, and on early return.
                if (this.WriteRequestPending != null)
                {
                    this.WriteRequestPending.Completed.Set();
                    this.WriteRequestPending = null;
                }
            }
        }

        /// <summary>
        /// Write request made by the Editor/Runtime so that it must be performed
        ///  by OPC
        /// </summary>
        public StudioXmlWriteRequest WriteRequestPending
        {
            get
            {
                lock (this)
                {
                    return this._wreq;
                }
            }
            set
            {
                lock (this)
                {
                    this._wreq = value;
                }
            }
        }

        public string GetItemPath(int item)
        {
            if (_opcXMLItems[item] == null)
                return "";
            else
                return _opcXMLItems[item].ItemPath;
        }

        private bool GetBooleanValue(object value)
        {
            try
            {
                if (value is bool)
                    return (bool)value;

                // A non-bool value counts as true when it converts to a non-zero Int32. A value
                // that cannot be converted yields false rather than throwing.
                int number = Convert.ToInt32(value);

                return (number != 0);
            }
            catch
            {
                return false;
            }
            
        }

        private void SetWriteItemValue(StudioOpcDaItem item, OpcValue value)
        {
            Type type = item.DataType;
            if (item.IsArray)
            {
                if (item.Value == null) 
                    item.Value = value.Value;

                if ((type != null) && (type == typeof(bool[])))
                    value.Value = GetBooleanValue(value.Value);

                //update its value
                Array array = item.Value as System.Array;
                // Set the value of the the item in the array before sending it to server
                array.SetValue(Convert.ChangeType(value.Value, array.GetValue(0).GetType()), item.ArrayIndex);
                
            }
            else if ((type != null) && (type == typeof(bool)))
            {
                item.Value = GetBooleanValue(value.Value);
            } 
            else
            {
                item.Value = Convert.ChangeType(value.Value, item.DataType);
            } 
        }

        public string PingRate { get; set; }

        private bool Write(Opc.Da.Server server, int startIndex, int endIndex, OpcValue[] values, int[] items, bool bAsync)
        {
            try
            {
                if (Dead)
                    return false;

                List<string> arrayItemNames = new List<string>();
                Dictionary<string, int> arrayItems = new Dictionary<string, int>();
                List<int> itemsToWrite = new List<int>(); //Items to be written, that will be sent in the write call 
                List<int> itemsToRefresh = new List<int>(); //Array items that are not configured in the same row (so will not be next to each other in the _opcXMLItems list)


                // Selecting the items to refresh for array operations
                for (int j = startIndex; j < endIndex; j++)
                {
                    // First pass: gather array paths and untyped items whose current values must
                    // be read before conversion is possible.
                    if (_opcXMLItems[items[j]] != null)
                    {
                        if (_opcXMLItems[items[j]].IsArray && !arrayItems.ContainsKey(GetItemPath(items[j])))
                        {
                            //If user deliberately attempted to write to an array, and the worksheet is not
                            //set to allow array writes, but rather expects a scalar type
                            if(!_enableWriteToArrays)
                            {
                                Trace(TraceOption.DO_TO_FILE_AND_DEBUG, TraceVerbosity.NO_VERBOSITY, 
                                    String.Format(Strings.WriteArrayNotSupported, (Number + 1), _opcXMLItems[items[j]].ItemConfigLine + 1, _opcXMLItems[items[j]].ItemPath));
                                continue;
                        
                            }
                            string arrayItemName = _opcXMLItems[items[j]].ItemPath;

                            //probably there are more than one definitions of the same array: ignore
                            List<int> itemIndices = _opcXMLItems.Where(item => item.ItemPath == arrayItemName && !item.AddFailed).Select(item => item.ItemIndex).ToList();
                            if (itemIndices.Count == 0)
                                continue;

                            arrayItems[arrayItemName] = itemIndices.First();
                            arrayItemNames.Add(arrayItemName);
                            itemsToRefresh.Add(arrayItems[arrayItemName]);
                        }
                        else if (_opcXMLItems[items[j]].DataType == null)
                        {
                            itemsToRefresh.Add(items[j]);                          
                        }
                    }
                }

                // Refreshing data types for the items list (invalid items handled in RefreshItems)
                RefreshItems(itemsToRefresh);

                for (int j = startIndex; j < endIndex; j++)
                {
                    StudioOpcDaItem opcDAItem = _opcXMLItems[items[j]];
                    if (opcDAItem.IsArray)
                    {
                        if(!_enableWriteToArrays)
                        {
                            Trace(TraceOption.DO_TO_FILE_AND_DEBUG, TraceVerbosity.NO_VERBOSITY, 
                                String.Format(Strings.WriteArrayNotSupported, (Number + 1), _opcXMLItems[items[j]].ItemConfigLine + 1, _opcXMLItems[items[j]].ItemPath));
                            continue;
                    
                        }

                        if (!arrayItems.ContainsKey(opcDAItem.ItemPath))
                        {
                            Trace(TraceOption.DO_TO_FILE_AND_DEBUG, TraceVerbosity.NO_VERBOSITY, 
                                String.Format(Strings.FailedWriteItem, opcDAItem.ItemConfigLine + 1, Number + 1, opcDAItem.ItemPath, "Item was not added."));
                            continue;
                        }

                        System.Array array = _opcXMLItems[arrayItems[opcDAItem.ItemPath]].Value as System.Array;

                        // Each array is written once per batch. All values in the whole request
                        // that target the same path are merged into it, then the name is removed
                        // so that later rows for that path are skipped.
                        if (arrayItemNames.Contains(opcDAItem.ItemPath))
                        {
                            for (int j2 = 0; j2 < values.Length; j2++)
                            {
                                if (_opcXMLItems[arrayItems[opcDAItem.ItemPath]].ItemPath == _opcXMLItems[items[j2]].ItemPath)
                                {
                                    try
                                    {
                                        //update current Array object to be sent only once, according to configuration in worksheet
                                        //the trick is to get current array property value, set the corresponding index, and send the array

                                        // Set the value of the the item in the array before sending it to server
                                        array.SetValue(Convert.ChangeType(values[j2].Value, array.GetValue(0).GetType()), _opcXMLItems[items[j2]].ArrayIndex);
                                    }
                                    catch (Exception e)
                                    {
                                        Trace(TraceOption.DO_TO_FILE_AND_DEBUG, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.FailedWriteItem, opcDAItem.ItemConfigLine + 1, Number + 1, opcDAItem.ItemPath, e.Message));
                                        continue;
                                    }
                                }
                            }
                            arrayItemNames.Remove(opcDAItem.ItemPath);
                            itemsToWrite.Add(arrayItems[opcDAItem.ItemPath]);
                        }
                    }
                    else
                    {
                        //individual item - if item failed at AddItems, it's not needed to try to write to it individually
                        //because it won't be able to do a write operation (active state for this item was not commited to server)
                        if (!opcDAItem.AddFailed)
                        {
                            try
                            {
                                // A scalar row whose server value turned out to be an array is
                                // refused unless array writes are enabled.
                                if (!_enableWriteToArrays && opcDAItem.DataType.IsArray)
                                {
                                    Trace(TraceOption.DO_TO_FILE_AND_DEBUG, TraceVerbosity.NO_VERBOSITY, 
                                        String.Format(Strings.WriteArrayNotSupported, (Number + 1), _opcXMLItems[items[j]].ItemConfigLine + 1, _opcXMLItems[items[j]].ItemPath));
                                    continue;
                            
                                }

                                SetWriteItemValue(opcDAItem, values[j]);
                            }
                            catch (Exception e)
                            {
                                Trace(TraceOption.DO_TO_FILE_AND_DEBUG, TraceVerbosity.NO_VERBOSITY, 
                                    String.Format(Strings.FailedWriteItem, opcDAItem.ItemConfigLine + 1, Number + 1, opcDAItem.ItemPath, e.Message));
                                continue;
                            }
                            itemsToWrite.Add(items[j]);
                        }
                    }
                }

                // Selecting the values to be sent
                List<Opc.Da.ItemValue> itemValueArray = new List<Opc.Da.ItemValue>();

                foreach (int index in itemsToWrite)
                {
                    itemValueArray.Add(_opcXMLItems[index].ToItemValue());
                }

                if (bAsync)
                {
                    // Writes share the read handle counter and transaction list, so a read and a
                    // write never hold the same handle at once unless more than 102 requests are
                    // outstanding.
                    _requestHandle = _requestHandle > 100 ? 0 : _requestHandle + 1;
                    _lstTransactionIDs.Add(_requestHandle);
                    IdentifiedResult[] results = _subscription.Write(itemValueArray.ToArray(), _requestHandle, this.WriteResult, out this._writeRequest);
                    for (int iRes = 0; iRes < results.Count(); iRes++)
                    {
                        if (results[iRes].ResultID != Opc.ResultID.S_OK)
                        {
                            int itemIndex = GetItemID(results[iRes]);
                            if (itemIndex == -1)
                            {
                                Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.InvalidItemHandle, (Number + 1)));
                                continue;
                            }
                            string text = String.Format(Strings.FailedWriteItem, _opcXMLItems[itemIndex].ItemConfigLine + 1, Number + 1, _opcXMLItems[itemIndex].ItemPath, GetErrorMsg(results[iRes].ResultID));
                            Trace(TraceOption.DO_TO_FILE_AND_DEBUG, TraceVerbosity.NO_VERBOSITY, text);
                        }
                    }
                }
                else
                {
                    IdentifiedResult[] results = _subscription.Write(itemValueArray.ToArray());
                    this.CompleteWrite(results);
                }

            }
            catch (System.Exception e)
            {
                Trace(TraceOption.DO_TO_FILE_AND_DEBUG, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.FailedWrite, Number + 1, e.Message));
                SetFailed();
                return false;
            }
            return true;
        }

        private void RefreshItems(List<int> items)
        {
            if (items.Count <= 0)
                return;

            List<string> refreshedItems = new List<string>();

            //Select item nodes to be read
            Item[] itemsToRead = items.Select(index => Array.Find(_subscription.Items, item => GetItemID(item) == index)).ToArray();
         
            ItemValueResult[] values = _subscription.Read(itemsToRead);
            //Updates data type that will be written to server
            for (int i = 0; i < (values).Count(); i++)
            {
                //Update data type only if there's no problem with the item
                if (values[i].ResultID == Opc.ResultID.S_OK)
                {
                    int itemIndex = GetItemID(values[i]);
                    if (itemIndex == -1)
                    {
                        Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.InvalidItemHandle, (Number + 1)));
                        continue;
                    }

                    if (_opcXMLItems[itemIndex].IsArray)
                    {
                        // For arrays, only the first result per path updates the cached value, so
                        // duplicate rows do not overwrite it.
                        if (refreshedItems.Contains(_opcXMLItems[itemIndex].ItemPath))
                            continue;
                        refreshedItems.Add(_opcXMLItems[itemIndex].ItemPath);
                    }

                    UpdateOpcDaItemValues(itemIndex, values[i]);
                }
            }
        }

        /// <summary>
        /// Gets error text from its result ID
        /// </summary>
        /// <param name="id">Result ID enumerator</param>
        /// <returns>Error message</returns>
        private string GetErrorMsg(Opc.ResultID id)
        {
            return _subscription.Server.GetErrorText(null, id);
        }

        /// <summary>
        /// Asynchronous notification handler from OpcServer.WriteAsync
        /// </summary>
        /// <param name="results">results of write operation</param>
        private void WriteResult(object requestHandle, Opc.IdentifiedResult[] results)
        {
            try
            {
                // This is the same transaction check as on the read side. An unknown handle is
                // traced and ignored, so no status is reported for it.
                if (requestHandle.GetType() == typeof(int) && !_lstTransactionIDs.Contains((int)requestHandle))
                {
                    Trace(TraceOption.DO_TO_FILE_AND_DEBUG, TraceVerbosity.NO_VERBOSITY, 
                        String.Format(Strings.InvalidWriteTransactionID, Number));
                    return;
                }

                this.CompleteWrite(results);
                _lstTransactionIDs.Remove((int)requestHandle);
            }
            catch (System.Exception e)
            {
                Trace(TraceOption.DO_TO_FILE_AND_DEBUG, TraceVerbosity.NO_VERBOSITY, 
                    String.Format(Strings.FailedWrite, Number + 1, e.Message));
            }
        }

        /// <summary>
        /// Report to Runtime that the writing operation has completed
        /// </summary>
        /// <param name="results">Value that was intended to write</param>
        /// <param name="increment">Incrementer flag</param>
        private void CompleteWrite(Opc.IdentifiedResult[] results, bool increment = true)
        {
            try
            {
                if (Dead)
                    return;

                foreach (Opc.IdentifiedResult res in results)
                {
                    int itemIndex = GetItemID(res);
                    if (itemIndex == -1)
                    {
                        Trace(TraceOption.DO_TO_FILE, TraceVerbosity.NO_VERBOSITY, String.Format(Strings.InvalidItemHandle, (Number + 1)));
                        continue;
                    }
                    if (res.ResultID != Opc.ResultID.S_OK)
                    {
                        Trace(TraceOption.DO_TO_FILE_AND_DEBUG, TraceVerbosity.NO_VERBOSITY, 
                            String.Format(Strings.FailedWriteItem, _opcXMLItems[itemIndex].ItemConfigLine + 1, Number + 1, _opcXMLItems[itemIndex].ItemPath, GetErrorMsg(res.ResultID)));
                        _hasWriteFailed = true;
                        _failedWriteItemsCount++;
                    }
                    else
                    {
                        if (_opcXMLItems[itemIndex].IsArray)
                        {
                            string s;
                            System.Array arrayValue = this._opcXMLItems[itemIndex].Value as System.Array;
                            for (int ai = 0; ai < arrayValue.Length; ai++)
                            {
                                s = String.Format(Strings.WriteItem, (Number + 1), arrayValue.GetValue(ai), res.ItemName + "[" + ai + "]", (_subscription.Server).GetErrorText(null, res.ResultID));
                                Trace(TraceOption.DO_TO_FILE_AND_DEBUG, TraceVerbosity.MAX_VERBOSITY, s);
                            }
                        }
                        else
                        {
                            string s = String.Format(Strings.WriteItem, (Number + 1), this._opcXMLItems[itemIndex].Value, res.ItemName, GetErrorMsg(res.ResultID));
                            Trace(TraceOption.DO_TO_FILE_AND_DEBUG, TraceVerbosity.MAX_VERBOSITY, s);
                        }
                    }
                }

                //result has no timestamp or quality
                StudioXmlStatus status;
                if (_hasWriteFailed)
                {
                    //ServerStatus or akin: write something
                    if (_opcXMLItems.Length > 0 && _opcXMLItems.Length > this._failedWriteItemsCount && this._failedWriteItemsCount > 0)
                    {
                        status = new StudioXmlStatus((int)NodeState.FailureOneItem, String.Format(Strings.WriteStatusFailedToOneItem, _failedWriteItemsCount));
                    }
                    else
                    {
                        //Server status or akin: write nothing
                        status = new StudioXmlStatus((int)NodeState.Failure, String.Format(Strings.WriteStatusFailedToAllItems));
                    }
                    //reset values
                    _failedWriteItemsCount = 0;
                    _hasWriteFailed = false;
                }
                else
                {
                    //Server status or akin: write successful
                    status = new StudioXmlStatus((int)NodeState.Success, String.Format(Strings.WriteCompleteStatus));
                }

                if (!Dead)
                {
                    Trace(TraceOption.DO_TO_FILE_AND_DEBUG, TraceVerbosity.MAX_VERBOSITY, String.Format(Strings.WriteCompleted, Number + 1, status.Description));

                    _callBacks.OnUpdateStatus(Number, StatusType.writeStatus, status);
                }
            }
            catch (Exception e)
            {
                Trace(TraceOption.DO_TO_FILE_AND_DEBUG, TraceVerbosity.NO_VERBOSITY, 
                    String.Format(Strings.FailedWrite, Number + 1, e.Message));
            }
            finally
            {
                if (!Dead)
                {
                    // The host's write completion is signalled unless the group is dead, even when
                    // status reporting threw.
                    if (increment)
                    { 
                        _callBacks.OnCompleteWrite(Number);
                    }
                }
            }
        }
        #endregion
        #region Client Callbacks
        private int GetItemID(Opc.ItemIdentifier id)
        {
            // Client handles are the item indexes in _opcXMLItems. Callers check for -1 before
            // indexing.
            return (int)id.ClientHandle;
        }

        private void Trace(TraceOption traceOpt, TraceVerbosity traceVerbosity, string s)
        {
            if (_callBacks != null)
            {
                // CRLF is flattened to a space so each trace stays on one line.
                _callBacks.Trace((int)traceOpt, (int)traceVerbosity, s.Replace("\r\n", " "));
            }
        }

        private static string GetLocalIPAddress()
        {
            System.Net.IPHostEntry host;
            host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
            foreach (System.Net.IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    return ip.ToString();
                }
            }
            // With no IPv4 address the name starts with an empty prefix.
            return "";
        }
        #endregion
    }
}
