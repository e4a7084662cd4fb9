/*
 * Maps OPC XML-DA subscriptions onto shared OPC DA groups. AddSubscription works out each
 * requested item's sampling rate and deadband and picks or creates one active OPC group per
 * server, rate and deadband. It adds the items with one AddItems call per group and records the
 * accepted ones in a per-subscription poll list. Server callbacks reach DataChangeHandler, which
 * updates the matching item record, and ClientPoll later copies changed or all items, buffered
 * values included, into polled-refresh replies; SetAllQualitiesBad also runs under mutexUpdate
 * with these two. Cancel, CancelAll and RemoveSubscription take items off the server and remove
 * OPC groups that no remaining subscription uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using xmldanet;
using xmldanet.xmlda;
using OPC;
using OPCDA;
using OPCDA.NET;
using System.Threading;
using OpcXmlDa;
using ItemValue = xmldanet.xmlda.ItemValue;
using qualityBits = xmldanet.xmlda.qualityBits;
using OPCQuality = xmldanet.xmlda.OPCQuality;

namespace opcxml
{
    /// <summary>
    /// RemoveSubscription and AddSubscription reach the subscription and group collections through
    /// StaticData.SubscriptonHandler, so the code expects that static to refer to this instance.
    /// Groups created here can belong to different gateways, which is why GetRateGroup compares
    /// servers before reusing a group.
    /// </summary>
    class Subscription
    {
        /// <summary>
        /// Shared OPC groups, one per server, sampling rate and deadband. The value Add returns for
        /// a group is used as its OPC client group handle, and DataChangeHandler uses that value to
        /// find the group again.
        /// </summary>
        internal SubsOpcGroupCollection UpdOpcGroups;

        /// <summary>
        /// One SubsItemListArr per live subscription, found by its server subscription handle.
        /// ClientPoll, Cancel, CancelAll and RemoveSubscription read or change it.
        /// </summary>
        internal ClientItemListCollection ClientItemLists;
        /// <summary>
        /// Set once at construction, either from the converted server status or, when the status
        /// call fails, to commFault.
        /// </summary>
        internal serverState OpcServerState;

        /// <summary>
        /// The revised rate the server granted when asked for 0 ms, taken as its fastest rate;
        /// GetEffSamplingRate rounds requested rates to multiples of it.
        /// </summary>
        int OpcUpdRateFastest;
        /// <summary>
        /// The revised rate the server grants for a request of 1000 ms.
        /// </summary>
        int OpcUpdRateDefault;
        /// <summary>
        /// Locale for error texts: set to en-US in the constructor and replaced by the client's
        /// locale on every AddSubscription call.
        /// </summary>
        string LocaleId;

        /// <summary>
        /// Serializes DataChangeHandler, ClientPoll and SetAllQualitiesBad, so item values, changed
        /// flags and ring buffers are not read while another of these writes them.
        /// </summary>
        private Mutex mutexUpdate;
        /// <summary>
        /// Gateway given to the constructor; addItemsToGroups reads its parent's WaitAfterAddItems,
        /// and the OPC thread is created with it.
        /// </summary>
        private daGateway OwnerGWay;

        /// <summary>
        /// Needs a gateway with a usable server. Throws a client-fault SoapException when even a
        /// temporary group cannot be added, and creates the ping and OPC thread objects as its last
        /// step.
        /// </summary>
        internal Subscription(daGateway gWay)
        {
            OwnerGWay = gWay;

            // get OPC servers current state
            SERVERSTATUS srvStat;
            // A failed status call does not stop construction; it only decides the reported server
            // state.
            int res = gWay.Srv.GetStatus(out srvStat);
            if (HRESULTS.Succeeded(res))
                OpcServerState = OXConvert.CvtServerState(srvStat.eServerState);
            else
                OpcServerState = serverState.commFault;

            // add temporary group for getting information from the OPC server
            OpcGroup tmpGrp = gWay.Srv.AddGroup("", false, 0, 0);
            // Without a group the server's update rates cannot be learned, so construction stops
            // here with a SOAP client fault.
            if (tmpGrp == null)
            {
                // subscripe group failed
                string err = OpcErrorCode.GetText("E_SUBSCRIBE_GROUP", LocaleId);
                System.Web.Services.Protocols.SoapException se = new System.Web.Services.Protocols.SoapException(err, System.Web.Services.Protocols.SoapException.ClientFaultCode);
                throw se;
            }
            mutexUpdate = new Mutex();
            
            // get fastest OPC update rate and turn it down to second
            OpcUpdRateFastest = tmpGrp.UpdateRate;
            // The group was requested with rate 0, so UpdateRate already holds the server's
            // revised value, kept as the fastest rate. Asking for 1000 and reading back gives the
            // rate the server grants for one second.
            tmpGrp.UpdateRate = 1000;
            // set and get OPC update rate
            OpcUpdRateDefault = tmpGrp.UpdateRate;
            // The temporary group only serves to probe rates, so it is removed before any
            // subscription group exists.
            tmpGrp.Remove(true);       // remove temporary group
            // set default locale id
            LocaleId = "en-US";

            // store values in internal structures
            ClientItemLists = new ClientItemListCollection();
            UpdOpcGroups = new SubsOpcGroupCollection();

            // create threads for polling and subscribing
            new SubscrPingThread();
            new SubscrOpcThread(OwnerGWay);
        }

        /// <summary>
        /// Precondition: RItemList.Items must already have one slot per entry of ItemList.Items,
        /// because results are written by index. Each reply item ends with ResultID null on success
        /// or an error ID on failure. ServerSubHandle becomes an empty string when no item was
        /// accepted. Exceptions from SetClientHandlesAndRead are not caught here and leave this
        /// method.
        /// </summary>
        internal void AddSubscription(daGateway gWay, OpcRequestList OpcRReqIL, RequestOptions Options, SubscribeRequestItemList ItemList, int SubscriptionPingRate, String revLocaleID, ref SubscribeReplyItemList RItemList, ref OPCError[] Errors, out String ServerSubHandle)
        {
            SubsItemListArr clientList = new SubsItemListArr();

            ServerSubHandle = SubsHlp.CreateUniqueHandle();
            clientList.SubscriptionHandle = ServerSubHandle;
            clientList.ClientRequestHandle = Options.ClientRequestHandle;
            clientList.ClientPingRate = SubscriptionPingRate;

            // The ping rate is in milliseconds, and PingCtr holds whole seconds with a floor of 2:
            // 10000 gives 10, while 500 gives 0, which is raised to 2.
            clientList.PingCtr = clientList.ClientPingRate / 1000;
            if (clientList.PingCtr < 2)
                clientList.PingCtr = 2;

            clientList.ItemLists = new SubsItemList();

            // set client locale ID
            LocaleId = revLocaleID;

            // store subscription data

            float DeadBand = 0;
            Boolean DeadBandSpecified = false;

            SubsItemList PollList = new SubsItemList();
            // One slot per requested item. addItemsToGroups packs accepted items to the front in
            // batch order and leaves the rest null, so every reader of ItemDef skips null entries.
            PollList.ItemDef = new UpdItem[ItemList.Items.Length];
            clientList.ItemLists = PollList;

            // Holds one AddItemsList per distinct OPC group, so each group gets a single AddItems
            // call for all of its new items.
            ArrayList AddItList = new ArrayList();

            // set subscription samplingrate
            if (ItemList.RequestedSamplingRateSpecified)
            {
                RItemList.RevisedSamplingRateSpecified = true;
                // The list-level request is rounded by GetEffSamplingRate. Item-level requests
                // below can only lower the revised rate reported back.
                RItemList.RevisedSamplingRate = GetEffSamplingRate(ItemList.RequestedSamplingRate);
            }
            // set subscription deadband
            if (ItemList.DeadbandSpecified)
            {
                // The list deadband is a default that only guides group selection; an item's own
                // Deadband replaces it.
                DeadBand = ItemList.Deadband;
                DeadBandSpecified = true;
            }

            SubsOpcGroup grp = null;

            // add items to opc server
            int i = 0;
            // i tracks the position of sri in both ItemList.Items and RItemList.Items, so every
            // path through the loop, each continue included, increments it exactly once.
            foreach (SubscribeRequestItem sri in ItemList.Items)
            {
                // set itenvalue 
                RItemList.Items[i] = new SubscribeItemValue();
                RItemList.Items[i].ItemValue = new ItemValue();

                // complete sri with missing item path
                {
                    // Items without their own path take the list path. ipath below turns a
                    // remaining null into an empty string, but only for the access check.
                    if (sri.ItemPath == null)
                        sri.ItemPath = ItemList.ItemPath;
                }

                // get item path
                string ipath = sri.ItemPath;
                if (ipath == null)
                    ipath = "";

                // get item name
                if (sri.ItemName == null)
                    sri.ItemName = "";

                #region access check
                // Items the caller may not read are reported as unknown item names rather than as
                // access errors, and they never reach the OPC server.
                if (false == OpcRReqIL.ItemAccessAllowed(ipath, sri.ItemName, 'r'))
                {
                    // unknown item name
                    RItemList.Items[i].ItemValue.ResultID = OpcErrorCode.AddErrorID("E_UNKNOWNITEMNAME", ref Errors, Options.LocaleID);

                    // fill in item name
                    if (Options.ReturnItemName)
                        RItemList.Items[i].ItemValue.ItemName = sri.ItemName;

                    // fill in item path
                    if (Options.ReturnItemPath)
                        RItemList.Items[i].ItemValue.ItemPath = sri.ItemPath;

                    // fill in client item handle
                    RItemList.Items[i].ItemValue.ClientItemHandle = sri.ClientItemHandle;

                    i++;
                    continue;

                }
                #endregion

                // The item's effective rate: its own rounded request, else the list's revised
                // rate, else 5000 ms, which then also becomes the list's revised rate.
                int irqst;

                // calculate the effective samplingrate

                if (sri.RequestedSamplingRateSpecified)
                {
                    irqst = GetEffSamplingRate(sri.RequestedSamplingRate);
                    if (RItemList.RevisedSamplingRateSpecified)
                    {
                        // The reported revised rate is the fastest effective rate among the items.
                        // With a fastest server rate of 250, a list request of 1000 and an item
                        // request of 300, the list rounds to 1000, the item to (300+125)/250*250 =
                        // 250, and the reply reports 250.
                        if (irqst < RItemList.RevisedSamplingRate)
                            RItemList.RevisedSamplingRate = irqst;
                    }
                    else
                    {
                        RItemList.RevisedSamplingRateSpecified = true;
                        RItemList.RevisedSamplingRate = irqst;
                    }
                }
                else if (RItemList.RevisedSamplingRateSpecified)
                    irqst = RItemList.RevisedSamplingRate;
                else
                {
                    irqst = 5000;
                    RItemList.RevisedSamplingRateSpecified = true;
                    RItemList.RevisedSamplingRate = irqst;
                }

                // An item-level deadband overrides the list deadband. effDeadBand decides which
                // group the item joins.
                float effDeadBand = DeadBand;
                Boolean effDeadBandSpecified = DeadBandSpecified;
                if (sri.DeadbandSpecified)
                {
                    effDeadBand = (float)sri.Deadband;
                    effDeadBandSpecified = true;
                }

                // find a matching group
                grp = null;
                // GetRateGroup throws when the OPC group cannot be created. Only this item is
                // failed, and the rest of the request goes on.
                try
                {
                    grp = GetRateGroup(gWay, irqst, effDeadBand);
                }
                catch
                {
                    // subscribe group failed
                    RItemList.Items[i].ItemValue.ResultID = OpcErrorCode.AddErrorID("E_SUBSCRIBE_GROUP", ref Errors, Options.LocaleID);
                    RItemList.Items[i].ItemValue.ItemName = sri.ItemName;
                    RItemList.Items[i].ItemValue.ItemPath = sri.ItemPath;
                    RItemList.Items[i].ItemValue.ClientItemHandle = sri.ClientItemHandle;
                    i++;
                    continue;
                }

                // add item to list
                if (grp != null)
                {
                    AddItemsList selAdGrp = null;
                    // sagFound stays true when no batch for grp exists yet, and in that case a new
                    // AddItemsList is created for the group.
                    Boolean sagFound = true;

                    foreach (AddItemsList ail in AddItList)
                    {
                        if (ail.iGrp == grp)
                        {
                            sagFound = false;
                            selAdGrp = ail;
                            break;
                        }
                    }
                    if (sagFound)
                    {
                        selAdGrp = new AddItemsList();
                        selAdGrp.iGrp = grp;
                        selAdGrp.items = new ArrayList();
                        AddItList.Add(selAdGrp);
                    }

                    // Each AddItemDef links the request item with its reply slot, so
                    // addItemsToGroups and SetClientHandlesAndRead write results straight into
                    // RItemList.
                    AddItemDef aid = new AddItemDef();
                    selAdGrp.items.Add(aid);

                    // fill item values
                    aid.sri = sri;
                    aid.replyItem = RItemList.Items[i];
                    aid.iSampRate = irqst;
                    if (sri.ItemPath == null)
                        sri.ItemPath = ItemList.ItemPath;

                    // this subscription might have an own deadband
                    if (sri.DeadbandSpecified)
                    {
                        // Only an item-level deadband is stored on the item. A list deadband
                        // affects group choice but is not copied here.
                        aid.Deadband = effDeadBand;
                        aid.DeadbandSpecified = effDeadBandSpecified;
                    }

                    // buffering enabled
                    aid.EnableBuffering = ItemList.EnableBuffering;
                    if (sri.EnableBufferingSpecified)
                        aid.EnableBuffering = sri.EnableBuffering;
                }
                i++;
            }
            // Items reach the server only after every request has been sorted into batches, one
            // AddItems call per group.
            addItemsToGroups(gWay, AddItList, PollList, Options, ref Errors);

            // test if at least one item was added
            {
                // A null ResultID marks an accepted item, because each failure path here, in
                // addItemsToGroups and in SetClientHandlesAndRead sets one.
                int addedCount = 0;
                foreach (SubscribeItemValue siv in RItemList.Items)
                {
                    if (siv.ItemValue.ResultID == null)
                        addedCount++;
                }
                if (addedCount == 0)
                {
                    // no item to subscribe
                    ServerSubHandle = "";
                    // Only grp, the group from the last loop pass, is checked here. It is removed
                    // from the server and from UpdOpcGroups when it holds no items.
                    if ((grp != null) && (grp.Items.Count == 0))
                    {
                        grp.OpcGrp.Remove(false);
                        UpdOpcGroups.Remove(grp);
                    }
                    // When no other subscription exists either, the static reference to this
                    // handler is cleared.
                    if (StaticData.SubscriptonHandler.ClientItemLists.Count == 0)
                        StaticData.SubscriptonHandler = null;
                }
                else
                {
                    // The subscription becomes visible to ClientPoll and Cancel only now, after
                    // all its items are on the server.
                    ClientItemLists.Add(clientList);

                    // remove empty items in OPCGroupDef for subscribe
                    foreach (SubsOpcGroup SOGrp in UpdOpcGroups)
                    {
                        // An entry left by a failed AddGroup in GetRateGroup keeps a null OpcGrp
                        // and DataChangeEnabled false, and this condition matches exactly that
                        // state.
                        if ((!SOGrp.DataChangeEnabled) && (SOGrp.OpcGrp == null))
                            UpdOpcGroups.Remove(SOGrp);
                    }
                }
            }
        }

        //*
        //* add new OPC items to a specified OPC group
        //*
        private void addItemsToGroups(daGateway gWay, ArrayList groups, SubsItemList PollList, RequestOptions Options, ref OPCError[] Errors)
        {
            // n is shared across all batches, so accepted items fill PollList.ItemDef from index 0
            // in batch order, not in request order.
            int n = 0;

            foreach (AddItemsList sgItems in groups)
            {

                // build array lists for adding items into the group
                ArrayList errorList = new ArrayList();

                Int32 nItems = sgItems.items.Count;
                OPCItemResult[] opcir = new OPCItemResult[nItems];
                OPCItemDef[] itemName = new OPCItemDef[nItems];

                int m = 0;
                foreach (AddItemDef sri in sgItems.items)
                {
                    // The requested XML type is converted to an OPC DA data type, and the item
                    // path becomes the OPC access path. Items are activated later in
                    // SetClientHandlesAndRead.
                    itemName[m] = new OPCItemDef(sri.sri.ItemName, false, 0, OXConvert.CvtDataType(sri.sri.ReqType));
                    itemName[m].AccessPath = sri.sri.ItemPath;

                    m++;
                }

                // now add the def-list to the specified group. 
                int r = sgItems.iGrp.OpcGrp.AddItems(itemName, out opcir);
                // An optional pause in milliseconds, set on the gateway's parent, runs after each
                // AddItems call and before the results are inspected.
                if (OwnerGWay.Parent.WaitAfterAddItems != 0)
                {
                    System.Threading.Thread.Sleep(OwnerGWay.Parent.WaitAfterAddItems);
                }

                // find all items in OPC group def-list
                int j = 0;
                for (; j < nItems; j++)
                {
                    AddItemDef sri = (AddItemDef)sgItems.items[j];

                    // An item counts as added only when both the call and its own result succeed.
                    // Anything else is reported as an unknown item name.
                    if ((HRESULTS.Succeeded(r)) && (HRESULTS.Succeeded(opcir[j].Error)))
                    {
                        // item added successfully to server

                        int[] sHnd = new int[1];
                        sHnd[0] = opcir[j].HandleServer;

                        // test, if our items provide read or read/write access
                        if ((opcir[j].AccessRights != OPCACCESSRIGHTS.OPC_READABLE) &&
                            (opcir[j].AccessRights != OPCACCESSRIGHTS.OPC_READWRITEABLE))
                        {
                            // Items that are neither readable nor read/writeable are taken off the
                            // server at once and failed with OPC_E_BADRIGHTS.
                            int[] errs1;
                            sgItems.iGrp.OpcGrp.RemoveItems(sHnd, out errs1);

                            // bad rights
                            sri.replyItem.ItemValue.ResultID = OpcErrorCode.AddErrorID("OPC_E_BADRIGHTS", ref Errors, Options.LocaleID);

                            sri.replyItem.ItemValue.ItemName = sri.sri.ItemName;
                            sri.replyItem.ItemValue.ItemPath = sri.sri.ItemPath;
                        }
                        else
                        {
                            // UpdItem is the record that DataChangeHandler updates and ClientPoll
                            // reads. It keeps the server result, effective rate, deadband and,
                            // when buffering is on, a ring buffer sized by the gateway.
                            UpdItem uItem = new UpdItem();
                            uItem.Value = new ItemValue();
                            uItem.Value.ItemName = sri.sri.ItemName;
                            uItem.Value.ItemPath = sri.sri.ItemPath;
                            uItem.Value.ClientItemHandle = sri.sri.ClientItemHandle;
                            if (Options.ReturnDiagnosticInfo)
                            {
                                uItem.Value.DiagnosticInfo = "";
                            }
                            uItem.OpcItem = opcir[j];
                            uItem.ReqType = sri.sri.ReqType;
                            uItem.EffSamplingrate = sri.iSampRate;
                            uItem.DeadbandSpecified = sri.DeadbandSpecified;
                            uItem.Deadband = sri.Deadband;
                            uItem.EnableBuffering = sri.EnableBuffering;
                            if (uItem.EnableBuffering)
                                uItem.BufferValues = new RingBuffer(gWay.RingBufferSize);
                            uItem.OwnerGroup = sgItems.iGrp;

                            PollList.ItemDef[n] = uItem;
                            n++;

                            scHandles sc = new scHandles();
                            sc.srvHnd = sHnd[0];
                            // The value returned by the group's item collection becomes both the
                            // OPC client handle and OwnerGroupIndex. A callback's HandleClient
                            // finds the UpdItem by it, and RemoveSubscription removes the item by
                            // it.
                            sc.clHnd = sgItems.iGrp.Items.Add(uItem);
                            sc.gItem = uItem;
                            uItem.OwnerGroupIndex = sc.clHnd;

                            // errorList collects only accepted items, in batch order, and
                            // SetClientHandlesAndRead depends on that order.
                            errorList.Add(sc);

                            sri.replyItem.ItemValue.ItemName = sri.sri.ItemName;
                            sri.replyItem.ItemValue.ItemPath = sri.sri.ItemPath;
                            sri.replyItem.ItemValue.ClientItemHandle = sri.sri.ClientItemHandle;

                        }

                    }
                    else
                    {
                        // unknown item name
                        sri.replyItem.ItemValue.ResultID = OpcErrorCode.AddErrorID("E_UNKNOWNITEMNAME", ref Errors, Options.LocaleID);
                        sri.replyItem.ItemValue.ItemName = sri.sri.ItemName;
                        sri.replyItem.ItemValue.ItemPath = sri.sri.ItemPath;
                        sri.replyItem.ItemValue.ClientItemHandle = sri.sri.ClientItemHandle;

                    }
                }

                // store client item handles in the OPCGroup for all items
                SetClientHandlesAndRead(sgItems, errorList, Options, ref Errors);
            }
        }

        //*
        //* set client item handles and start reading over OPC
        //*
        private void SetClientHandlesAndRead(AddItemsList ail, ArrayList handles, RequestOptions Options, ref OPCError[] Errors)
        {
            SubsOpcGroup grp = ail.iGrp;
            // handles holds one scHandles per accepted item of this batch. n is 0 when every item
            // of the batch was rejected.
            int n = handles.Count;

            int[] sHandles;
            int[] cHandles;
            int[] clerrs;
            int[] ameErrs;

            sHandles = new int[n];
            cHandles = new int[n];
            // fill out handle arrays
            for (int i = 0; i < n; i++)
            {
                scHandles sHnd = (scHandles)handles[i];
                sHandles[i] = sHnd.srvHnd;
                cHandles[i] = sHnd.clHnd;
            }

            // handles hold the accepted batch items in batch order; those items have no ResultID yet
            AddItemDef[] okItems = new AddItemDef[n];
            // The k < n guard keeps the array in bounds. Because the order matches, okItems[i] is
            // the batch item behind sHandles[i] and cHandles[i].
            int k = 0;
            foreach (AddItemDef aid in ail.items)
            {
                if ((aid.replyItem.ItemValue.ResultID == null) && (k < n))
                    okItems[k++] = aid;
            }

            // store client item handles in the OPCGroup for all items
            int res = grp.OpcGrp.SetClientHandles(sHandles, cHandles, out clerrs);
            // A failure of the whole call throws. AddSubscription does not catch it, so the
            // exception leaves AddSubscription.
            if (HRESULTS.Failed(res))
            {
                Exception ex = new Exception(Strings.FailSetClientHandleForAllItems);
                throw ex;
            }

            for (int i = 0; i < n; i++)
            {
                // A per-item error marks only that item as failed. It stays on the group, but its
                // ResultID makes AddSubscription count it as not added.
                if ((clerrs != null) && (clerrs[i] != 0))
                {
                    // cHandles[i] is an index into the group's item collection, not into
                    // ail.items, so the batch item is taken from okItems.
                    AddItemDef sri = okItems[i];
                    sri.replyItem.ItemValue.DiagnosticInfo = Strings.FailSetClientHandle;
                    sri.replyItem.ItemValue.ResultID = OpcErrorCode.AddErrorID(res, ref Errors, Options.LocaleID);
                }
            }

            // Activate all handles in the OPCGroup for reading
            res = grp.OpcGrp.SetActiveState(sHandles, true, out ameErrs);
            // Activation comes after client handles are set, so data changes for these items carry
            // the handles that DataChangeHandler looks up.
            if (HRESULTS.Failed(res))
            {
                Exception ex = new Exception(Strings.FailSetActiveStateForAllItems);
                throw ex;
            }

            for (int i = 0; i < n; i++)
            {
                if ((ameErrs != null) && (ameErrs[i] != 0))
                {
                    AddItemDef sri = okItems[i];
                    sri.replyItem.ItemValue.DiagnosticInfo = Strings.FailSetActiveState;
                    sri.replyItem.ItemValue.ResultID = OpcErrorCode.AddErrorID(res, ref Errors, Options.LocaleID);
                }
            }
        }

        //*
        //* find efficient samplingrate by configured updaterates or requested rate
        //*
        private int GetEffSamplingRate(int reqRate)
        {
            // reqested rate faster than server can support
            if (reqRate <= OpcUpdRateFastest)
                return OpcUpdRateFastest;
            else
            {
                // for OPC servers, that don't support updaterates
                if (OpcUpdRateFastest == 0)
                {
                    // A server reporting a fastest rate of 0 gets the request unchanged, because
                    // there is no step to round to.
                    if (reqRate > 0)
                        return reqRate;
                    else
                        return 100;
                }

                // find most efficient rate

                int r = (reqRate + (OpcUpdRateFastest / 2)) / OpcUpdRateFastest;
                // Rounds to the nearest multiple of the fastest rate, with halves rounding up.
                // With 250 ms, 1100 gives (1100+125)/250 = 4, so 1000; 1200 gives 1325/250 = 5, so
                // 1250.
                return r * OpcUpdRateFastest;
            }
        }

        //*
        //* find a group with identical SampleRate and DeadBand
        //* create a new one, if none found with the same settings
        //*
        private SubsOpcGroup GetRateGroup(daGateway gWay, int SampRate, float DeadBand)
        {
            // Deadbands are compared as rounded thousandths: 0.5 and 0.5004 both give 500 and
            // share a group, while 0.501 gives 501 and needs another group.
            int deadBandx1000 = (int)(DeadBand * 1000d + 0.5);

            // find a group with identical samplingrate and deadband
            int iDead;
            foreach (SubsOpcGroup SOGrp in UpdOpcGroups)
            {
                // Entries without an OPC group, such as one left by a failed AddGroup below, are
                // dropped during the search.
                if (SOGrp.OpcGrp != null)
                {
                    // group must run on the same OPC server
                    if (SOGrp.gWay.Srv != gWay.Srv)
                        continue;

                    iDead = (int)(SOGrp.Deadband * 1000d + 0.5);
                    if ((iDead == deadBandx1000) && (SOGrp.SamplingRate == SampRate))
                        return SOGrp;
                }
                else
                    UpdOpcGroups.Remove(SOGrp);
            }

            // no matching group found, create a new one
            SubsOpcGroup newGrp = new SubsOpcGroup();
            newGrp.SamplingRate = SampRate;
            newGrp.Deadband = DeadBand;
            newGrp.gWay = gWay;
            newGrp.Items = new UpdItemCollection();

            // The group is registered before the OPC group exists, because the value Add returns
            // is passed to AddGroup as the client group handle. If AddGroup fails, the entry stays
            // with a null OpcGrp.
            int hndClient = UpdOpcGroups.Add(newGrp);

            // The group is created active with the wanted rate. AddGroup takes the deadband by
            // ref, but newGrp.Deadband was set before the call, so it keeps the requested value
            // that later matching compares against.
            newGrp.OpcGrp = gWay.Srv.AddGroup("", true, SampRate, ref DeadBand, 0, hndClient);
            // Every group reports to the same handler, which tells groups apart by the client
            // group handle.
            newGrp.OpcGrp.DataChanged += new OPCDA.NET.DataChangeEventHandler(DataChangeHandler);
            newGrp.DataChangeEnabled = true;
            newGrp.OpcGrp.AdviseIOPCDataCallback();

            return newGrp;
        }
        //
        // Handler for the Data changed events on the subscriptions
        //

        internal void DataChangeHandler(Object sender, DataChangeEventArgs e)
        {
            // groupHandleClient is the value that UpdOpcGroups.Add returned in GetRateGroup.
            int hGrp = e.groupHandleClient;

            // for safety use the mutex
            mutexUpdate.WaitOne();

            // HandleClient is the item collection value set in SetClientHandlesAndRead. A failed
            // lookup or update is swallowed for that item only, so the other states are still
            // applied and ReleaseMutex is still reached.
            foreach (OPCItemState ois in e.sts)
            {
                // update data for subscription
                try
                {
                    // lookup group record
                    SubsOpcGroup cur_grp = UpdOpcGroups.Item(hGrp);
                    // lookup item record and and store state
                    UpdItem uItem = cur_grp.Items.Item(ois.HandleClient);
                    // ClientPoll reads the value, changed flag and buffer held by this item
                    // record.
                    if(uItem != null)
                            uItem.ChangeValue(ois);
                }
                catch
                {}
            }

            mutexUpdate.ReleaseMutex();
        }

        //*
        //* get current PollData needed by SubscriptionPolledRefresh requests
        //*
        internal void ClientPoll(RequestOptions Options, DateTime Holdtime, bool HoldTimeSpecified, int WaitTime,
                string[] ServerSubHandles, bool ReturnAllItems,
                out string[] InvalidServerSubHandles, out SubscribePolledRefreshReplyItemList[] RItemList, ref OPCError[] Errors, out Boolean DataBufferOverflow)
        {
            // ItemList runs parallel to ServerSubHandles, and a null slot marks a handle with no
            // live subscription.
            SubsItemListArr[] ItemList = new SubsItemListArr[ServerSubHandles.Length];
            DataBufferOverflow = false;

            // The hold time is waited out first, in 100 ms sleeps. The WaitTime deadline is
            // measured from the moment the hold ends.
            if (HoldTimeSpecified)
            {
                while (Holdtime.CompareTo(DateTime.Now) > 0)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
            // WaitTime is in milliseconds.
            DateTime Ende = DateTime.Now.AddMilliseconds(System.Convert.ToDouble(WaitTime));

            // find ServerSubHandles in ClientItemLists
            int i = 0;
            foreach (String SubHnd in ServerSubHandles)
            {
                SubsItemListArr cil = ClientItemLists.FindHandle(SubHnd);
                if (cil != null)
                {
                    ItemList[i] = cil;
                }
                i++;
            }

            // count invalid ServerSubHandles
            int invalidCount = 0, validCount = 0;
            {
                foreach (SubsItemListArr cil in ItemList)
                {
                    if (cil == null)
                        invalidCount++;
                    else
                        validCount++;
                }
            }
            // find all invalid ServerSubHandles
            if (invalidCount == 0)
                InvalidServerSubHandles = null;
            else
            {
                InvalidServerSubHandles = new string[invalidCount];

                int k = 0, m = 0;
                // Copies the unknown handles in request order. For handles A, B, C with only B
                // unknown, ItemList is [a, null, c] and the result holds only B.
                while (m < invalidCount)
                {
                    while (ItemList[k] != null)
                        k++;
                    InvalidServerSubHandles[m] = ServerSubHandles[k];
                    k++;
                    m++;
                }
            }

            // One reply slot per valid subscription, but only the first c slots are filled, and
            // the whole array becomes null when no subscription produced entries.
            RItemList = new SubscribePolledRefreshReplyItemList[validCount];

            // find items to poll
            {
                int c = 0;
                int count = 0;
                // The pass repeats, each time under the mutex, until some item has data or the
                // deadline passes. With WaitTime 0 it runs exactly once.
                do
                {
                    mutexUpdate.WaitOne();

                    foreach (SubsItemListArr cil in ItemList)
                    {
                        if (cil != null)
                        {
                            int r = 0;
                            int n;

                            SubsItemList SubItemList = cil.ItemLists;

                            // With ReturnAllItems, n is the array length, null slots included.
                            // Otherwise only items whose changed flag is set are counted.
                            if (ReturnAllItems == true)
                            {
                                n = SubItemList.ItemDef.Length;
                            }
                            else
                            {
                                // count changed items
                                n = 0;
                                foreach (UpdItem uItem in SubItemList.ItemDef)
                                {
                                    if (uItem != null)
                                    {
                                        if (uItem.changed == true)
                                            n++;
                                    }
                                }
                            }

                            if (n > 0)
                            {
                                count += n;

                                RItemList[c] = new SubscribePolledRefreshReplyItemList();
                                RItemList[c].SubscriptionHandle = cil.SubscriptionHandle;


                                // k adds each selected item's buffered count to n, since every
                                // item reports its buffered values followed by its current value.
                                int k = n;
                                foreach (UpdItem uItem in SubItemList.ItemDef)
                                {
                                    if (uItem != null)
                                    {
                                        if ((ReturnAllItems == true) || (uItem.changed == true))
                                        {
                                            if (uItem.EnableBuffering)
                                                k += uItem.BufferValues.GetCount();
                                        }
                                    }
                                }

                                RItemList[c].Items = new ItemValue[k];

                                r = 0;
                                foreach (UpdItem uItem in SubItemList.ItemDef)
                                {
                                    if (uItem != null)
                                    {
                                        if ((ReturnAllItems == true) || (uItem.changed == true))
                                        {

                                            // Clearing the flag means that later polls without
                                            // ReturnAllItems skip this item until something sets
                                            // changed again.
                                            uItem.changed = false;
                                            // return buffered items
                                            if (uItem.EnableBuffering)
                                            {
                                                // An overflow in any one buffer sets
                                                // DataBufferOverflow for the whole reply.
                                                if (uItem.BufferValues.Overflow)
                                                    DataBufferOverflow = true;
                                                while (uItem.BufferValues.GetCount() > 0)
                                                {
                                                    // Read all values in buffer and report them back to client.
                                                    ItemValue bVal = uItem.BufferValues.read();
                                                    if (bVal.ResultID == null)
                                                    {
                                                        // A value the reply cannot carry becomes an error:
                                                        // null gives E_FAIL, and a type DetectType does not
                                                        // recognise gets the bad-type error named in the
                                                        // comment, with its value cleared.
                                                        if (bVal.Value == null)
                                                        {
                                                            bVal.ResultID = OpcErrorCode.GetErrorID(OpcErrorCode.E_FAIL);
                                                        }
                                                        else
                                                            if (OpcXmlDa.OpcType.DetectType(bVal.Value) == null)
                                                            {
                                                                bVal.ResultID = OpcErrorCode.GetErrorID(unchecked((int)0xC0040004));	//OPC_E_BADTYPE
                                                                bVal.Value = null;
                                                            }
                                                    }
                                                    RItemList[c].Items[r] = bVal;
                                                    if (bVal.ResultID != null)
                                                        OpcErrorCode.AddToErrorList(Errors, bVal.ResultID.Name, Options.LocaleID);
                                                    r++;
                                                }
                                            }
                                            // return last Value as well
                                            {
                                                // The current value is copied into a new ItemValue,
                                                // so the ResultID and Value changes below affect
                                                // only the reply and not the stored uItem.Value.
                                                ItemValue iVal = new ItemValue();
                                                iVal.ClientItemHandle = uItem.Value.ClientItemHandle;
                                                iVal.DiagnosticInfo = uItem.Value.DiagnosticInfo;
                                                iVal.ResultID = uItem.Value.ResultID;
                                                iVal.ItemName = uItem.Value.ItemName;
                                                iVal.ItemPath = uItem.Value.ItemPath;
                                                iVal.Quality = uItem.Value.Quality;
                                                iVal.Timestamp = uItem.Value.Timestamp;
                                                iVal.TimestampSpecified = uItem.Value.TimestampSpecified;
                                                iVal.Value = uItem.Value.Value;
                                                iVal.ValueTypeQualifier = uItem.Value.ValueTypeQualifier;

                                                RItemList[c].Items[r] = iVal;
                                                if (iVal.ResultID == null)
                                                {
                                                    if (iVal.Value == null)
                                                    {
                                                        // if no value is available
                                                        // mark the item as E_FAIL
                                                        // because the OPC specification allows no NULL value
                                                        iVal.ResultID = OpcErrorCode.GetErrorID(OpcErrorCode.E_FAIL);
                                                    }
                                                    else
                                                    {
                                                        // ********* test, if type can be supported
                                                        if (OpcXmlDa.OpcType.DetectType(iVal.Value) == null)
                                                        {
                                                            // type not supported
                                                            iVal.ResultID = OpcErrorCode.GetErrorID(unchecked((int)0xC0040004));	//OPC_E_BADTYPE
                                                            iVal.Value = null;
                                                        }
                                                        if (iVal.ResultID != null)
                                                            OpcErrorCode.AddToErrorList(Errors, iVal.ResultID.Name, Options.LocaleID);
                                                    }
                                                }
                                                r++;
                                            }
                                        }
                                    }
                                }
                            }

                            // set OutSubItemList.Count properly
                            if (r != 0)
                            {
                                // With ReturnAllItems, n also counts null ItemDef slots, so fewer
                                // than n entries may be written. The reply is then shrunk to the r
                                // filled entries.
                                if (r < n)
                                {
                                    ItemValue[] tmpList = new ItemValue[r];

                                    int k = 0;
                                    for (int ki = 0; ki < n; ki++)
                                    {
                                        if (RItemList[c].Items[ki] != null)
                                            tmpList[k++] = RItemList[c].Items[ki];
                                    }
                                    RItemList[c].Items = tmpList;
                                }
                                // c advances only for subscriptions that produced entries, which
                                // keeps the filled reply slots contiguous.
                                c++;
                            }
                        }
                    }
                    mutexUpdate.ReleaseMutex();
                }
                while ((count == 0) && (Ende.CompareTo(DateTime.Now) > 0));

                if (c == 0)
                    RItemList = null;
            }

        }

        //*
        //* cancel a subscription using the specified ServerSubHandle
        //*
        internal void Cancel(string ServerSubHandle, ref string ClientRequestHandle)
        {
            // search for the client handle
            try
            {
                // The lock is held across the search and RemoveSubscription, and the finally
                // releases it even when removal throws.
                ClientItemLists.Lock();

                IEnumerator iter = ClientItemLists.GetEnumerator();

                SubsItemListArr cil = null;
                // An unknown handle leaves every subscription untouched.
                while (iter.MoveNext())
                {
                    cil = (SubsItemListArr)iter.Current;
                    if ((cil != null) && (cil.SubscriptionHandle == ServerSubHandle))
                    {
                        // remove from subscription hander
                        RemoveSubscription(cil);
                        break;
                    }
                }
            }
            finally
            {
                ClientItemLists.UnLock();
            }
            // no subscription any more?
            if (ClientItemLists.Count == 0)
                StaticData.SubscriptonHandler = null;
        }


        //*
        //* cancel all registered subscriptions
        //*
        internal void CancelAll()
        {
            try
            {
                ClientItemLists.Lock();

                // Each pass takes the first list and removes it from the collection.
                // RemoveSubscription then takes its items off the server and drops groups that are
                // no longer used.
                while (ClientItemLists.Count > 0)
                {
                    SubsItemListArr cil = ClientItemLists.Item(0);
                    if (cil != null)
                    {
                        ClientItemLists.Remove(cil);
                        RemoveSubscription(cil);
                    }
                }
            }
            catch
            {
                // ignore
            }
            finally
            {
                ClientItemLists.UnLock();
            }
            // The static handler reference is cleared in every case, even when a removal threw and
            // was ignored.
            StaticData.SubscriptonHandler = null;
        }

        /// <summary>
        /// Turns an OPC HRESULT into the reply's ResultID. 0 leaves it null, which the rest of this
        /// class reads as success.
        /// </summary>
        internal static void HndErr(int OpcErr, ref ItemValue iVal)
        {
            if (OpcErr == 0)
                iVal.ResultID = null;
            else
                iVal.ResultID = OpcErrorCode.GetErrorID(OpcErr);
        }

        /// <summary>
        /// Splits an OPC DA quality word: bits 6 and 7 give the main quality and bits 2 to 5 the
        /// substatus. For example, 0xD8 gives (0xD8 &amp; 0xC0) &gt;&gt; 6 = 3 and (0xD8 &amp;
        /// 0x3C) &gt;&gt; 2 = 6. The low two bits are ignored, and a combination no test matches
        /// keeps the default of the new OPCQuality.
        /// </summary>
        internal static void HndQuality(short OpcQuality, ref ItemValue iVal)
        {
            int qu_mask = (OpcQuality & 0xC0) >> 6;
            int substat_mask = (OpcQuality & 0x3C) >> 2;

            iVal.Quality = new OPCQuality();

            if (qu_mask == (int)OPCQUALITY.OPC_QUALITY_GOOD)
            {
                if (substat_mask == (int)OPCQUALITYGOODSUBSTATUS.OPC_QUALITY_GOOD_SUB_NONSPECIFIC)
                    iVal.Quality.QualityField = qualityBits.good;
                if (substat_mask == (int)OPCQUALITYGOODSUBSTATUS.OPC_QUALITY_GOOD_SUB_LO_OVERRIDE)
                    iVal.Quality.QualityField = qualityBits.goodLocalOverride;

            }
            else if (qu_mask == (int)OPCQUALITY.OPC_QUALITY_UNCERTAIN)
            {
                if (substat_mask == (int)OPCQUALITYUNCERTAINSUBSTATUS.OPC_QUALITY_UNCERTAIN_SUB_NONSPECIFIC)
                    iVal.Quality.QualityField = qualityBits.uncertain;
                if (substat_mask == (int)OPCQUALITYUNCERTAINSUBSTATUS.OPC_QUALITY_UNCERTAIN_SUB_LAST_USABLE_VALUE)
                    iVal.Quality.QualityField = qualityBits.uncertainLastUsableValue;
                if (substat_mask == (int)OPCQUALITYUNCERTAINSUBSTATUS.OPC_QUALITY_UNCERTAIN_SUB_SENSOR_NOT_ACC)
                    iVal.Quality.QualityField = qualityBits.uncertainSensorNotAccurate;
                if (substat_mask == (int)OPCQUALITYUNCERTAINSUBSTATUS.OPC_QUALITY_UNCERTAIN_SUB_EU_EXCEEDED)
                    iVal.Quality.QualityField = qualityBits.uncertainEUExceeded;
                if (substat_mask == (int)OPCQUALITYUNCERTAINSUBSTATUS.OPC_QUALITY_UNCERTAIN_SUB_SUB_NORMAL)
                    iVal.Quality.QualityField = qualityBits.uncertainSubNormal;

            }
            else if (qu_mask == (int)OPCQUALITY.OPC_QUALITY_BAD)
            {
                if (substat_mask == (int)OPCQUALITYBADSUBSTATUS.OPC_QUALITY_BAD_SUB_NONSPECIFIC)
                    iVal.Quality.QualityField = qualityBits.bad;
                if (substat_mask == (int)OPCQUALITYBADSUBSTATUS.OPC_QUALITY_BAD_SUB_CONFIG_ERROR)
                    iVal.Quality.QualityField = qualityBits.badConfigurationError;
                if (substat_mask == (int)OPCQUALITYBADSUBSTATUS.OPC_QUALITY_BAD_SUB_NOT_CONNECTED)
                    iVal.Quality.QualityField = qualityBits.badNotConnected;
                if (substat_mask == (int)OPCQUALITYBADSUBSTATUS.OPC_QUALITY_BAD_SUB_DEVICE_FAILURE)
                    iVal.Quality.QualityField = qualityBits.badDeviceFailure;
                if (substat_mask == (int)OPCQUALITYBADSUBSTATUS.OPC_QUALITY_BAD_SUB_SENSOR_FAILURE)
                    iVal.Quality.QualityField = qualityBits.badSensorFailure;
                if (substat_mask == (int)OPCQUALITYBADSUBSTATUS.OPC_QUALITY_BAD_SUB_LAST_KNOWN_VALUE)
                    iVal.Quality.QualityField = qualityBits.badLastKnownValue;
                if (substat_mask == (int)OPCQUALITYBADSUBSTATUS.OPC_QUALITY_BAD_SUB_COMM_FAILURE)
                    iVal.Quality.QualityField = qualityBits.badCommFailure;
                if (substat_mask == (int)OPCQUALITYBADSUBSTATUS.OPC_QUALITY_BAD_SUB_OUT_OF_SERVICE)
                    iVal.Quality.QualityField = qualityBits.badOutOfService;

            }

        }

        /// <summary>
        /// Takes one subscription's items off their OPC groups and the server, then removes the
        /// list from the client collection. After that, it removes from the server each touched
        /// group that no remaining subscription still uses.
        /// </summary>
        internal void RemoveSubscription(SubsItemListArr cil)
        {
            // Locks on the SubsHlp type object, so this is serialized with any other code that
            // locks the same object.
            lock (typeof(SubsHlp))
            {
                ClientItemListCollection lcol = StaticData.SubscriptonHandler.ClientItemLists;
                SubsOpcGroupCollection OService = StaticData.SubscriptonHandler.UpdOpcGroups;

                // A null list returns before anything has changed.
                if (cil == null)
                    return;

                // Each item adds at most one group, so the item count bounds the number of
                // distinct groups.
                OpcGrpList grp = new OpcGrpList(cil.ItemLists.ItemDef.Length);

                ArrayList remHandles = new ArrayList();
                int[] errs;
                OpcGroup tmp = null;
                foreach (UpdItem uItem in cil.ItemLists.ItemDef)
                {
                    if (uItem != null)
                    {
                        // remove the subscription
                        if ((remHandles.Count > 200) ||
                            ((tmp != null) && (tmp != uItem.OwnerGroup.OpcGrp)))
                        {
                            // Pending server handles are flushed when more than 200 are queued or
                            // when the next item belongs to another OPC group. addItemsToGroups
                            // packed items batch by batch, so items of one group sit next to each
                            // other.
                            if (tmp != null)
                            {
                                tmp.RemoveItems(((Int32[])remHandles.ToArray(typeof(int))), out errs);
                                remHandles.Clear();
                            }
                        }
                        tmp = uItem.OwnerGroup.OpcGrp;
                        remHandles.Add(uItem.OpcItem.HandleServer);
                        // The item is removed from the group's collection by the value that also
                        // served as its client handle.
                        uItem.OwnerGroup.Items.RemoveAt(uItem.OwnerGroupIndex);

                        // if a group becomes empty, removed, if the subscription flag is not set
                        grp.Add(uItem.OwnerGroup);
                    }
                }

                // Flushes the last run of handles, which the loop leaves pending.
                if ((remHandles.Count > 0) || (tmp != null))
                {
                    if (tmp != null)
                    {
                        tmp.RemoveItems(((Int32[])remHandles.ToArray(typeof(int))), out errs);
                    }
                    remHandles.Clear();
                }

                // remove the matching itemlist on the ClientPollHandler
                lcol.Remove(cil);
                cil = null;

                // if an opc group of the group list is empty, remove it from the OPC server
                Boolean g;

                try
                {
                    // The scan of the remaining lists runs under the collection lock.
                    lcol.Lock();

                    // for all members of grp.oriGrp
                    for (int mg = 0; mg < grp.CntGrp; mg++)
                    {
                        // search subscription lists for matching groups
                        g = false;
                        IEnumerator iter = lcol.GetEnumerator();
                        while (iter.MoveNext())
                        {
                            cil = (SubsItemListArr)iter.Current;
                            // A null entry ends the scan of lists for this group.
                            if (cil == null)
                                break;

                            // for all items of an ItemList
                            foreach (UpdItem uItem in cil.ItemLists.ItemDef)
                            {
                                if ((uItem != null) && (uItem.OwnerGroup == grp.oGrp[mg]))
                                {
                                    g = true;
                                    break;
                                }
                            }
                            if (g == true)
                                break;
                        }

                        // if no list was pointing to the group, remove it from OPC
                        if (g == false)
                        {
                            // No remaining subscription has an item on this group, so it is
                            // removed from the server and from UpdOpcGroups.
                            grp.oGrp[mg].OpcGrp.Remove(true);
                            // remove the matching group from the group list
                            OService.Remove(grp.oGrp[mg]);
                            // Once UpdOpcGroups is empty, no further group needs checking and the
                            // loop stops early.
                            if (OService.Count == 0)
                                break;
                        }
                    }
                }
                finally
                {
                    lcol.UnLock();
                }
            }
        }
        //
        // Set the quality of all subscribed items to the specified value.
        //

        public void SetAllQualitiesBad(qualityBits qs)
        {

            // Under the update mutex, every item of every group gets the given quality field,
            // whatever value qs holds. Values and timestamps are left as they are.
            mutexUpdate.WaitOne();

            IEnumerator SOGrpsIter = UpdOpcGroups.GetEnumerator();

            while (SOGrpsIter.MoveNext())
            {
                SubsOpcGroup sg = ((SubsOpcGroup)SOGrpsIter.Current);

                
                UpdItemCollection items = sg.Items;
                IEnumerator iter = items.GetEnumerator();
                while (iter.MoveNext())
                {
                    UpdItem ui = ((UpdItem)iter.Current);

                    ui.Value.Quality.QualityField = qs;
                }
            }

            mutexUpdate.ReleaseMutex();


        }

        /// <summary>
        /// A fixed-capacity set of SubsOpcGroup references that RemoveSubscription uses to record
        /// each group it touched, once per group.
        /// </summary>
        internal class OpcGrpList
        {
            internal int CntGrp;            // count groups in list
            internal SubsOpcGroup[] oGrp;

            internal OpcGrpList(int len)
            {
                // The capacity is fixed, so adding more distinct groups than len would overrun the
                // array.
                oGrp = new SubsOpcGroup[len];
                CntGrp = 0;
            }
            internal void Add(SubsOpcGroup grp)
            {
                int i;
                lock (this)
                {
                    // look, if group already exists
                    for (i = 0; i < CntGrp; i++)
                    {
                        // Duplicates are detected by reference and ignored.
                        if (oGrp[i] == grp)
                            return;
                    }

                    oGrp[CntGrp] = grp;     // add
                    CntGrp++;
                }
            }
        }
    }
}
