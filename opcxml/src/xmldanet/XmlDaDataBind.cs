/*
 * Keeps values from an OPC XML-DA server flowing into bound Windows Forms controls, event handlers
 * or object properties by polling one server subscription on a background thread. Start or
 * UpdateServerSubscription launches PollThread, which subscribes with the items in
 * Parent.Subscriptions and applies the reply's values, then issues an asynchronous polled refresh
 * once per update period. RefreshReply receives each answer and passes the items to
 * DataChangedHandler, which hands them to DataChangedHandlerSync on the owner form's thread when
 * it can, or on the current thread otherwise. The flags, the server handle, stopEvent and the
 * outstanding-refresh counter coordinate the callers, the poll thread and the reply callbacks, and
 * sleepEvent cuts any wait short. The getters read the cached Subscription values, waiting briefly
 * for the first subscribe result, and format them through ValueToString.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;

namespace xmldanet
{
	/// <summary>
	/// Members run on three kinds of thread: the caller's, the poll thread and the refresh
	/// completion callback. Subscription.Lock and Subscriptions.Lock guard the cached values and
	/// the list, while the flags and counters are plain fields.
	/// </summary>
	internal class XmlDaDataBind
	{
    /// <summary>
    /// The owning DataBind. Its Parent supplies the server URL, the credentials and
    /// ServerReleaseDelay. Its Subscriptions list, not the local one, is what gets sent to the
    /// server.
    /// </summary>
    private DataBind Parent;
    /// <summary>
    /// Proxy used for every server call (subscribe, refresh and cancel), from both the poll thread
    /// and the refresh callback.
    /// </summary>
    internal xmldanet.xmlda.Service   xdaSrv;
    /// <summary>
    /// Update period in milliseconds. The poll loop spaces refreshes by it, and subscribe sends it
    /// as the requested sampling rate and derives its timeout from it.
    /// </summary>
    private int    updRate;
    /// <summary>
    /// Local Subscription wrappers that cache values. They are looked up by bind ID for reads and
    /// by client handle for updates. Stop sets the list to null, which DataChangedHandlerSync
    /// checks so it can abandon a pass.
    /// </summary>
    internal Subscriptions subscriptions;
    /// <summary>
    /// Called from DataChangedHandlerSync's catch block with the failing item's data and the
    /// exception; when it is null, such failures are dropped silently.
    /// </summary>
    private DataBindCallbackErrorEventHandler userErrHandler;
    
    //thread data
    private string srvSubscrHandle;
    /// <summary>
    /// Non-null while the poll thread runs. The thread sets it back to null on each of its exit
    /// paths, which lets UpdateServerSubscription start a new one.
    /// </summary>
    private System.Threading.Thread   pollThread;
    /// <summary>
    /// Auto-reset event behind every wait in the poll loop. Refresh, UpdateServerSubscription, Stop
    /// and RefreshReply set it to end a wait early, and each signal releases one wait and then
    /// resets.
    /// </summary>
    private System.Threading.AutoResetEvent sleepEvent;
    /// <summary>
    /// Non-null means a stop was requested. Stop creates it and blocks on it, and the poll thread
    /// sets it to acknowledge before returning.
    /// </summary>
    private System.Threading.ManualResetEvent stopEvent;


    //data 
    private bool UpdateSubscriptionRequest;
    /// <summary>
    /// True once SubscribeToServer has passed the subscribe reply's values on. It is cleared by
    /// each UpdateServerSubscription so that waitForInitialValue waits for the new subscription.
    /// </summary>
    private bool initialValueInBuffer;
    //async state
    private bool inWaitForLessOutstanding;
    /// <summary>
    /// The server handle passed as async state with each refresh, so RefreshReply can tell replies
    /// for a replaced subscription from current ones.
    /// </summary>
    private object RefreshAsyncState;
    /// <summary>
    /// Refresh calls started but not yet answered: incremented after each
    /// BeginSubscriptionPolledRefresh and decremented on every RefreshReply path. Above 1, the poll
    /// loop stops issuing refreshes and waits for replies.
    /// </summary>
    private int RefreshActiveCount;
    /// <summary>
    /// Counts failed refresh starts in a row; reset to zero whenever a refresh call starts.
    /// </summary>
    private int TryCtr;
    /// <summary>
    /// Set by Refresh and passed with the next refresh call. It is cleared once that call starts,
    /// so each Refresh asks the server for one full return.
    /// </summary>
    private bool ReturnAllItems;

    //asp.net internal stuff
    internal System.DateTime  lastASPDataBindCall;

    /// <summary>
    /// Creates its own proxy, copying Url and Credentials from Parent.Parent. The poll thread is
    /// not started here but by Start or UpdateServerSubscription.
    /// </summary>
    internal XmlDaDataBind(DataBind parent, xmldanet.xmlda.Service srv, int rate)
    {
      Parent = parent;
      updRate = rate;
      subscriptions = new Subscriptions();
      //This will always be a direct connection.
      xdaSrv = new xmldanet.xmlda.Service();
      xdaSrv.Url = Parent.Parent.Url;
      xdaSrv.Credentials = Parent.Parent.Credentials;
    }

    /// <summary>
    /// Resets the outstanding-refresh state and launches the poll thread. The server subscription
    /// itself is made by the thread, not here. Always returns 0.
    /// </summary>
    internal int Start()
    {
      RefreshActiveCount = 0;
      inWaitForLessOutstanding = false;
      startPollThread();
      return 0;
    }

    /// <summary>
    /// Signals the poll thread, then blocks up to 20 seconds for it to cancel the server
    /// subscription and acknowledge. After that, even on timeout, the event is closed and both
    /// subscription lists are dropped.
    /// </summary>
    internal void Stop()
    {
      // stop the refresh thread ;
      stopEvent = new ManualResetEvent(false);
      // Ends whatever wait the poll thread is in, so it reaches one of its stopEvent checks
      // promptly.
      sleepEvent.Set();
      stopEvent.WaitOne(20000, true);
      stopEvent.Close();
      stopEvent = null;
      // Cleared so that a DataChangedHandlerSync pass still running on another thread breaks out
      // instead of updating controls.
      subscriptions = null;
      Parent.Subscriptions = null;
    }

    /// <summary>
    /// Marks the server subscription stale, so the poll thread cancels it and subscribes again from
    /// Parent.Subscriptions on its next pass. It also starts or stops the thread when the item
    /// count moves away from or to zero.
    /// </summary>
    internal void UpdateServerSubscription()
    {
      UpdateSubscriptionRequest = true;
      // Readers calling waitForInitialValue now wait until the new subscribe reply has been
      // applied.
      initialValueInBuffer = false;
      if ((pollThread == null)
        && (Parent.Subscriptions.Count != 0))
      {
        // New Item and Poll Thread Inactive
        // -> start Poll Thread
        this.Start();
      }
      if (pollThread != null
        && Parent.Subscriptions.Count == 0)
      {
        // No more Items now and Poll Thread active
        // -> stop poll thread
        this.Stop();
      }
      // Wakes the poll thread so the resubscribe does not wait for the rest of the update period.
      sleepEvent.Set();
    }

		/// <summary>
		/// A new rate changes the poll spacing and the refresh calls from the next pass on. The
		/// server's sampling rate is only sent again at the next subscribe.
		/// </summary>
		internal int UpdateRate
		{
			get
			{
				return updRate;
			}
			set
			{
				updRate = value;
			}
		}

		internal DataBindCallbackErrorEventHandler UserCallbackErrorHandler
		{
			get
			{
				return userErrHandler;
			}
			set
			{
				userErrHandler = value;
			}
		}

    /// <summary>
    /// Requests a full refresh: the next refresh call asks the server to return all items, and the
    /// wake ends the poll thread's current wait early. Returns 0.
    /// </summary>
    internal int Refresh()
    {
      ReturnAllItems = true;
      sleepEvent.Set();
      return 0;
    }

    internal void Dispose()
    {
    }

    /// <summary>
    /// Wraps the user's binding in a Subscription and adds it to the local list only. Nothing
    /// reaches the server until the poll thread resubscribes after UpdateServerSubscription.
    /// </summary>
    internal Subscription Subscribe(DataBindSubscription userSubscr)
    {
      Subscription s = new Subscription(this);
      s.UserSubscription = userSubscr;
      subscriptions.Add(s);
      return s;
    }

    //Deprecated: use GetItemValue
    internal object GetValue(string bindID)
    {
      // Returns null for an unknown ID or a value that is still null. Otherwise it returns a
      // string for a scalar and a string[] for an array, read without taking the subscription
      // lock.
      Subscription sub = subscriptions.FindID(bindID);
      if (sub == null)
        return null;
      
      // The wait's result is ignored: after a timeout, the current cached value is used, and that
      // value may still be null.
      waitForInitialValue();
      
      if (sub.Value == null)
        return null;

      Type val = sub.Value.GetType();
      if (val.IsArray)
        return GetItemArrayValue(sub);
      else
        return GetItemValue(sub);
    }

		/// <summary>
		/// Same lookup as the one-argument overload, but it also returns quality and timestamp.
		/// These and the formatted value are read under the subscription lock, so they come from
		/// one update. Unknown IDs and null values give a new empty OPCQuality and
		/// DateTime.MinValue.
		/// </summary>
		internal object GetValue(string bindID, out xmldanet.xmlda.OPCQuality quality, out DateTime timestamp)
		{
            quality = new xmldanet.xmlda.OPCQuality();
			timestamp = DateTime.MinValue;
			Subscription sub = subscriptions.FindID(bindID);
			if (sub == null)
				return null;

            waitForInitialValue();

            if (sub.Value == null)
				return null;

			sub.Lock();

			object val = null;
			try
			{
				quality = sub.Quality;
				timestamp = sub.Timestamp;
				Type valType = sub.Value.GetType();
				if (valType.IsArray)
					val = GetItemArrayValue(sub);
				else
					val = GetItemValue(sub);
			}
			finally
			{
				sub.Unlock();
			}
			return val;
		}

    /// <summary>
    /// Polls initialValueInBuffer every 100 ms. If the owner form's direct base type is Form, it
    /// returns the flag at once without waiting. A form derived through an intermediate class does
    /// not match this test and takes the waiting path.
    /// </summary>
    private bool waitForInitialValue()
    {
      // VB.NET does not support an inital refresh
      // so there we need this superugly (but workable)
      // hack to wait for the first value
      if (Parent.OwnerForm != null && Parent.OwnerForm.GetType().BaseType == typeof(System.Windows.Forms.Form))
        return initialValueInBuffer;
      if (initialValueInBuffer == true)
        return true;
      // The counter drops by 100 before each check, so the loop checks 99 times with a 100 ms
      // sleep after each check: about 9.9 seconds before it returns false.
      int timeout_in_ms = 100 * 100;
      while ((timeout_in_ms = timeout_in_ms - 100) > 0)
      {
        if (initialValueInBuffer == true)
          return true;
        Thread.Sleep(100);
      }
      return false;
    }

    /// <summary>
    /// Unknown ID or null value gives null. For an array value, only its first element is
    /// formatted.
    /// </summary>
    internal string GetItemValue(string bindID)
    {
      Subscription sub = subscriptions.FindID(bindID);
      if (sub == null)
        return null;
      waitForInitialValue();
      if (sub.Value == null)
        return null;
      return GetItemValue(sub);
    }
    
    /// <summary>
    /// Formats the first element of an array or the scalar itself. An empty array gives null here,
    /// which ValueToString turns into an empty string unless the item has an error.
    /// </summary>
    private string GetItemValue(Subscription item)
    {
      object val = null;
      Type itemvaltype = item.Value.GetType();
      if (itemvaltype.IsArray)
      {
        object temp = null;
        foreach (object o in (Array)item.Value)
        {
          temp = o;
          break;
        }
        val = ValueToString(item, temp);
      }
      else
        val = ValueToString(item, item.Value);
      return (string)val;
    }

    /// <summary>
    /// Like GetItemValue, but always yields an array: one formatted string per element, or a
    /// one-element array for a scalar.
    /// </summary>
    internal string[] GetItemArrayValue(string bindID)
    {
      Subscription sub = subscriptions.FindID(bindID);
      if (sub == null)
        return null;
      waitForInitialValue();
      if (sub.Value == null)
        return null;
      return GetItemArrayValue(sub);
    }
    
    /// <summary>
    /// A multidimensional array is walked in row-major order into one flat string array.
    /// </summary>
    private string[] GetItemArrayValue(Subscription item)
    {
      object val = null;
      Type itemvaltype = item.Value.GetType();
      if (itemvaltype.IsArray)
      {
        ArrayList arr = new ArrayList();
        foreach (object o in (Array)item.Value)
        {
          object temp = ValueToString(item, o);
          arr.Add(temp);
        }
        val = arr.ToArray(typeof(string));
      }
      else
      {
        object temp = ValueToString(item, item.Value);
        ArrayList arr = new ArrayList();
        arr.Add(temp);
        val = arr.ToArray(typeof(string));
      }
      return (string[])val;
    }

    //----------------------------------------------------------
    private void startPollThread()
    {
      // we'll use an event to time function calls
      sleepEvent = new AutoResetEvent(false);
      // A fresh event is created on each start, so a signal left over from an earlier thread does
      // not carry over. The thread runs PollThread until that method returns.
      pollThread = new Thread(new ThreadStart(PollThread));
      pollThread.Name = "Subscription Poll";
      pollThread.Start();
    }
    
    //This thread ALWAYS sleeps at the beginning
    private void PollThread()
    {
      // currTime marks the start of the current period. The sleep at the end of a pass subtracts
      // the time spent since then from updRate.
      System.DateTime loopTime = DateTime.Now;
      long currTime = loopTime.Ticks;
      while (true)
      {
        //keep the main loop with the same delta, no matter how long the asynch refresh takes    
        sleepEvent.WaitOne(0, false);   // short-sleep in case the user hit another event while we are going
        
        //If we still have outstanding refreshes, then we had likely missed a refresh.
        //Give the server time to catch up before trying again.
        //TimeOut = 2 * poll_rate or 10 seconds, whatever is bigger
        if (RefreshActiveCount > 1)
        {
          // Example: updRate 1000 gives 2000, which is raised to the 10000 ms floor; updRate 8000
          // gives 16000, which is kept.
          int poll_time_in_ms = updRate * 2;
          if (poll_time_in_ms <= 10000)
          {
            poll_time_in_ms = 10000;
          }
          // While this flag is set, RefreshReply sets sleepEvent on any answered refresh, so the
          // wait ends as soon as a reply arrives.
          inWaitForLessOutstanding = true;
          sleepEvent.WaitOne(poll_time_in_ms, false);
          inWaitForLessOutstanding = false;
          // Unless a stop or a resubscription is pending, every cached quality becomes
          // badCommFailure. The counter is reset to zero so refreshes resume.
          if (stopEvent == null && UpdateSubscriptionRequest == false)
          {
            xmldanet.xmlda.OPCQuality q = new xmldanet.xmlda.OPCQuality();
            q.QualityField = xmldanet.xmlda.qualityBits.badCommFailure;
            SetQualityOfInputSignals(q);
            RefreshActiveCount = 0;
          }
        }

        // TERMINATE THREAD
        if (stopEvent != null)
        {
          // Stop path: cancel the server subscription, ignoring errors, then acknowledge Stop
          // through stopEvent and end the thread.
          string ret = "C";
          try {
            xdaSrv.SubscriptionCancel(srvSubscrHandle, ref ret);
            srvSubscrHandle = null;
          }
          catch{}
          if (stopEvent != null)
            stopEvent.Set();
          pollThread = null;
          return;
        }

        // renew subscription if UpdateSubscriptionRequest = true
        if (UpdateSubscriptionRequest == true)
        {
          // A pending resubscribe first cancels the existing server subscription. The handle is
          // cleared only when the cancel returns; a failed cancel keeps the handle and the request
          // flag, so the next pass tries again.
          string ret = "U";
          try { 
            if (srvSubscrHandle != null) {
              xdaSrv.SubscriptionCancel(srvSubscrHandle, ref ret);
              srvSubscrHandle = null;
            }
          }
          catch {}
        }
        // A null handle means there is no subscription: at start, after a resubscribe request, or
        // after RefreshReply saw invalid handles or a failure.
        if (srvSubscrHandle == null)
        {
          try
          {
            // -1 means Parent.Subscriptions is missing or empty, so the thread ends. Any other
            // result continues the loop.
            if (SubscribeToServer() == -1)
            {
              pollThread = null;
              return;
            }
          }
          catch
          {
            // Server not reachable; wait before the next subscribe, Stop or Refresh wakes it early.
            sleepEvent.WaitOne(5000, false);
            continue;
          }
        }
        //Give the server an extra chance to recover
        if (RefreshActiveCount <= 1) {
          // With an empty list nothing is refreshed, but the period sleep below still runs.
          if (subscriptions != null && subscriptions.Count > 0)
          {
            // When every item is an ASP.NET binding and lastASPDataBindCall is more than
            // ServerReleaseDelay seconds old, the subscription is released and the thread ends.
            // With a delay of 30 and a last call 40 seconds ago, it is released;
            // UpdateServerSubscription can start the thread again.
            if (subscriptions.hasOnlyASPsubscriptions())
            {
              if (lastASPDataBindCall.AddSeconds(Parent.Parent.ServerReleaseDelay) < System.DateTime.Now)
              {
                string ret = "C";
                try
                {
                  xdaSrv.SubscriptionCancel(srvSubscrHandle, ref ret);
                  srvSubscrHandle = null;
                }
                catch { };
                pollThread = null;
                return;
              }
            }
            // request value changes for active subscription
            // 1. create options
            //   right now we are not interested in wether or not the item has changed since the last
            //   poll so we can use one simple call for refresh of all items
            xmldanet.xmlda.RequestOptions ops = new xmldanet.xmlda.RequestOptions();
            ops.ReturnItemTime = true;
            // 2. create item list (of silghtly wrong type)
            string[] handles = new String[1];
            // Only the single server subscription handle is refreshed, which is why RefreshReply
            // reads only vals[0].
            handles[0] = srvSubscrHandle;
            DateTime waitTime = new DateTime(2000, 1, 1, 0, 0, 0); 
            RefreshAsyncState = srvSubscrHandle;
            // start async. call
            AsyncCallback tskRdy = new AsyncCallback(RefreshReply);
            try {
              // The call returns at once. RefreshReply runs when the reply arrives, possibly on
              // another thread and after the next pass has begun.
              xdaSrv.BeginSubscriptionPolledRefresh(ops, handles, waitTime, false,
                updRate*2, ReturnAllItems, tskRdy, RefreshAsyncState);
              // These lines run only if the call started: ReturnAllItems is consumed and the
              // outstanding count rises.
              ReturnAllItems = false;
              RefreshActiveCount++;
              TryCtr = 0;
            }
            catch
            {
              // server disappeared ;
              //so first cancel old subscription
              string ret = "C";
              // The refresh could not start, so the server is treated as gone. All items get
              // badCommFailure, the old subscription is cancelled, and a new one is tried after a
              // 5 second wait that can be woken early.
              xmldanet.xmlda.OPCQuality BadQualityAndEwfused = new xmldanet.xmlda.OPCQuality();
              BadQualityAndEwfused.QualityField = xmldanet.xmlda.qualityBits.badCommFailure;
              SetQualityOfInputSignals(BadQualityAndEwfused);
              try
              {
                xdaSrv.SubscriptionCancel(srvSubscrHandle, ref ret);
              }
              catch { }
              try
              {
                ++TryCtr;
                // A Stop during this wait is acknowledged here, before any resubscribe is
                // attempted.
                sleepEvent.WaitOne(5000, false);
                if (stopEvent != null)
                {
                  stopEvent.Set();
                  pollThread = null;
                  return;
                }
                // As in the main path, -1 ends the thread. Exceptions from the subscribe are
                // swallowed, and the loop carries on.
                if (SubscribeToServer() == -1)
                {
                  pollThread = null;
                  return;
                }
              }
              catch{}
            }
          }
          // calculate remaining sleep time .. try to make systematically
          DateTime endTime = DateTime.Now;
          long endTicks = endTime.Ticks;

          // Example: updRate 1000 with 250 ms spent since currTime gives a 750 ms wait. More than
          // 1000 ms spent gives 0, so the next pass starts at once.
          int finTime = (int)((endTicks - currTime) / TimeSpan.TicksPerMillisecond);
          int sleepTime = updRate-finTime;
          if (sleepTime < 0)
          {
            sleepTime = 0;
          }
          sleepEvent.WaitOne(sleepTime, false);
          // The next period is measured from here, after the wait. Time spent in the catch-up or
          // subscribe steps at the top of the loop counts against it.
          currTime = DateTime.Now.Ticks;
        }
      }
    }
    //-----------------------------------------------------
    private void RefreshReply(IAsyncResult ar)
    {
      //Two conditions
      //1)UpdateSubscriptionRequest==true, we subscribed, but the only data here is old (bad) subscript
      //2) ar.AsyncState != srvSubscrHandle.  We also subscribed, but the data returned is old (bad) subscript
      //The last check is a safety, the pollthread should hang until the result is returned.
      if (UpdateSubscriptionRequest == true)
      {
        // Stale replies only lower the outstanding count; their data is never applied.
        RefreshActiveCount--;
        return;
      }
      // A null current handle never equals the state, so replies arriving after the handle was
      // cleared are dropped as well.
      if (!ar.AsyncState.Equals(srvSubscrHandle))
      {
        RefreshActiveCount--;
        return;
      }
      string[] invalidHdls = null;
      xmldanet.xmlda.SubscribePolledRefreshReplyItemList[] vals = null;
      try
      {
        bool refreshFailure;
        xmldanet.xmlda.OPCError[] opcErrs;
        // The out parameters give the handles the server no longer knows, one reply list per
        // requested handle, and error information.
        xdaSrv.EndSubscriptionPolledRefresh(ar, out invalidHdls, out vals, out opcErrs,
          out refreshFailure);
        RefreshActiveCount--;
        if (invalidHdls != null && invalidHdls.Length > 0)
        {
          // An invalid handle means the server no longer has the subscription. Clearing it makes
          // the poll loop subscribe again on its next pass.
          srvSubscrHandle = null;

          // Wakes the poll loop if it is waiting for outstanding replies to drain.
          if (inWaitForLessOutstanding == true)
            sleepEvent.Set();
        }
        else
        {
          if (inWaitForLessOutstanding == true)
            sleepEvent.Set();

          // Only the first reply list is used, matching the single handle sent with each refresh.
          if (vals != null && vals.Length > 0)
            DataChangedHandler(vals[0].Items);
        }
      }
      catch (Exception)
      {
        // Any failure in completing the call drops the subscription. The handle is cleared even
        // when the cancel itself fails, forcing a resubscribe.
        RefreshActiveCount--;
        try
        {
          // invalidate old subscription
          string ret = "C";
          xdaSrv.SubscriptionCancel(srvSubscrHandle, ref ret);
          srvSubscrHandle = null;
        }
        catch { };
        srvSubscrHandle = null;
      };
    }

    /// <summary>
    /// Formats the time without zero padding: 09:05:03.007 becomes 9:5:3.7.
    /// </summary>
    public string MsTimeString(DateTime time)
    {
      return time.Hour.ToString() + ":" + time.Minute.ToString() + ":" + 
             time.Second.ToString() + "." + time.Millisecond.ToString();
    }

    /// <summary>
    /// All subscriptions receive the same quality object and the current local time under the list
    /// lock. Their values are left as they were.
    /// </summary>
    private void SetQualityOfInputSignals(xmldanet.xmlda.OPCQuality newQuality)
    {
      subscriptions.Lock();
      foreach (Subscription sub in subscriptions)
      {
        sub.Quality = newQuality;
        sub.Timestamp = DateTime.Now;
      }
      subscriptions.Unlock();
    }
    /// <summary>
    /// Builds one request item per DataBindSubscription, subscribes, and stores the returned server
    /// handle. It then pushes the reply's item values through DataChangedHandler. Returns -1 when
    /// there is nothing to subscribe, -2 when the server reports errors, and 0 otherwise.
    /// Exceptions from the call propagate to the poll loop.
    /// </summary>
    private int  SubscribeToServer()
    {
      // server handle may be not set - make:
      // 1. create item list
      // remember UpdateSubscriptionRequest is now up to date
      UpdateSubscriptionRequest = false;
      // The request flag was cleared before this read, so an UpdateServerSubscription arriving
      // during the call sets it again and forces another resubscribe.
      if (Parent.Subscriptions == null)
        return -1;
      if (Parent.Subscriptions.Count == 0)
        return -1;
      // The list is locked only while the request is built, not during the server call.
      Parent.Subscriptions.Lock();
      xmldanet.xmlda.RequestOptions ops = new xmldanet.xmlda.RequestOptions();
      ops.ReturnItemTime = true;
      ops.ReturnErrorText = true;
      xmldanet.xmlda.SubscribeRequestItemList  reqL = new xmldanet.xmlda.SubscribeRequestItemList();
      reqL.Items = new xmldanet.xmlda.SubscribeRequestItem[Parent.Subscriptions.Count];
      // deadBand inherits the defaults, otherwise must be set to
      // valid value here, samplingRate must be >= this.updRate
      int i = 0;
      foreach (DataBindSubscription ds in Parent.Subscriptions)
      {
        reqL.Items[i] = new xmldanet.xmlda.SubscribeRequestItem();

        reqL.Items[i].ItemName           = ds.ItemID;
        // The client handle is the item's position in Parent.Subscriptions, as a string.
        // DataChangedHandlerSync converts it back with Convert.ToInt32 for FindHandle.
        reqL.Items[i].ClientItemHandle   = Convert.ToString(i);
        i++;
      }
      Parent.Subscriptions.Unlock();
      // 2. create return item list
      // server should check validity and return server handle
      // 3. create subscription
      int waitTime = 10000;
      // Timeout for the call is 10000 ms or four update periods, whichever is larger: updRate 2500
      // gives 10000, and updRate 5000 gives 20000.
      if ((updRate * 4) > waitTime)
        waitTime = updRate * 4;

      xmldanet.xmlda.SubscribeReplyItemList retL;
      reqL.RequestedSamplingRate = updRate;
      reqL.RequestedSamplingRateSpecified = true;
      xmldanet.xmlda.OPCError[] rErrs;
      xdaSrv.Subscribe(ops, reqL, true, 
        waitTime, out retL, out rErrs, out srvSubscrHandle);

      // work with errors
      if (rErrs != null && rErrs.Length > 0)
        return -2;
      // handle result values (as in refresh)
      xmldanet.xmlda.ItemValue[] retVal = new xmldanet.xmlda.ItemValue[retL.Items.Length];
      // The subscribe reply carries current values. Applying them here fills the cache before the
      // first refresh.
      for (i=0;i < retL.Items.Length;++i)
      {
        retVal[i] = retL.Items[i].ItemValue;
      }
      DataChangedHandler(retVal);
      // The poll loop ends only on -1. On the -2 return above, it continues with the returned
      // handle while this flag stays unset, so waitForInitialValue keeps reporting false.
      initialValueInBuffer = true;
      return 0;
    }

    //---------------------------------------------------------------------
    // Handles only the first element of an array returned
    //---------------------------------------------------------------------
    private delegate void PollRefreshHandler(xmldanet.xmlda.ItemValue[] cVal);
    /// <summary>
    /// Without an owner form, the values are applied on the calling thread, which is the poll
    /// thread or the refresh callback. Otherwise OwnerFormBeginInvoke is asked to run
    /// DataChangedHandlerSync, and if it returns false the values are applied directly on the
    /// current thread instead.
    /// </summary>
    private void DataChangedHandler(xmldanet.xmlda.ItemValue[] cVal)
    {
      if (Parent.OwnerForm == null)
      {
        DataChangedHandlerSync(cVal);
      }
      else
      {
        if (Parent.OwnerFormBeginInvoke(new PollRefreshHandler(this.DataChangedHandlerSync), cVal))
        {
          // all fine
        }
        else
        {
          DataChangedHandlerSync(cVal);
        }
      }
    }
    //-----------------------------------------------------------------
    // This handler is working in the users thread
    //-----------------------------------------------------------------
    private void DataChangedHandlerSync(xmldanet.xmlda.ItemValue[] cVal)
    {
      // Each item goes through two phases: its Subscription cache is updated under lock, then the
      // bound target is written by the first matching branch below. Type tests compare exact
      // runtime types, so a class derived from TextBox or another listed control skips these
      // branches and reaches the reflection fallback. Each item has its own try, so one failing
      // item does not stop the rest.
      for (int i=0;i < cVal.Length;i++)
      {
        // Stop may null the list while a pass is running; the pass then ends.
        if (subscriptions == null)
          break;
        Subscription sub = null;
        try
        {
          // A handle with no matching Subscription is skipped. A non-numeric handle throws into
          // the catch.
          sub = subscriptions.FindHandle(Convert.ToInt32(cVal[i].ClientItemHandle));
          if (sub == null)
            continue;

          // Value, error, quality and timestamp are replaced together, so GetValue readers see one
          // consistent update.
          sub.Lock();
          sub.Value     = cVal[i].Value;
          // the result id is always given as QName.
          sub.Error = cVal[i].ResultID;
          sub.Quality   = cVal[i].Quality;
          if (cVal[i].TimestampSpecified)
          {
            sub.Timestamp = cVal[i].Timestamp;
          }
          else
          {
            // Without a server timestamp, the local receive time is stored.
            sub.Timestamp = DateTime.Now;
          }
          sub.Unlock();
          DataBindSubscription userSubscription = sub.UserSubscription;
          Type userType = userSubscription.Object.GetType();
          // A plain string as the bound object means notification only: the cache update above is
          // all that happens.
          if (userType == typeof(string))
          {
            // User has just asked for notification
            continue;
          }
          // For a TextBox with no property name or with Text, a multiline box shows each array
          // element on its own line. Otherwise the whole value goes through ValueToString, which
          // for an array yields the array's ToString text.
          if (userType == typeof(TextBox))
          {
            if (userSubscription.PropertyName == null || userSubscription.PropertyName == "Text")
            {
              TextBox userObj = (TextBox)userSubscription.Object;
              if (userObj.Multiline && cVal[i].Value.GetType().IsArray)
              {
                userObj.Text = ArrayToMultiLineString(sub, cVal[i].Value);
              }
              else
              {
                userObj.Text = ValueToString(sub, cVal[i].Value);
              }
              continue;
            }
          }
          // Checked follows Convert.ToBoolean of the raw value; no Format is applied.
          if (userType == typeof(CheckBox))
          {
            if (userSubscription.PropertyName == null || userSubscription.PropertyName == "Checked")
            {
              CheckBox userObj = (CheckBox)userSubscription.Object;
              userObj.Checked = Convert.ToBoolean(cVal[i].Value);
              continue;
            }
          }
          if (userType == typeof(ComboBox))
          {
            if (userSubscription.PropertyName == null || userSubscription.PropertyName == "Text")
            {
              ComboBox userObj = (ComboBox)userSubscription.Object;
              userObj.Text = ValueToString(sub, cVal[i].Value);
              continue;
            }
          }
          // Writes into a list starting at ElementIndex, padding with empty strings first.
          // Example: with ElementIndex 2, a three-element array and an empty list, five empty
          // entries are added, then indexes 2, 3 and 4 are overwritten. Entries before
          // ElementIndex and past the array are left alone.
          if (userType == typeof(ComboBox.ObjectCollection))
          {
            if (userSubscription.PropertyName == null || userSubscription.PropertyName == "Items")
            {
              ComboBox.ObjectCollection userObj = (ComboBox.ObjectCollection)userSubscription.Object;
              object val = cVal[i].Value;
              if (val.GetType().IsArray)
              {
                int len = ((Array)val).Length;
                while (userObj.Count < userSubscription.ElementIndex + len)
                {
                  userObj.Add("");
                }
                int k = 0;
                foreach (object o in (Array)val)
                {
                  userObj[userSubscription.ElementIndex + k++] = ValueToString(sub, o);
                }
              }
              else
              {
                while (userObj.Count < userSubscription.ElementIndex + 1)
                {
                  userObj.Add("");
                }
                userObj[userSubscription.ElementIndex] = ValueToString(sub, cVal[i].Value);
              }
              continue;
            }
          }
          // A ComboBox bound to Items arrives here because the branch above only takes a null name
          // or Text.
          if (userType == typeof(ComboBox) && userSubscription.PropertyName == "Items")
          {
            ComboBox userObj = (ComboBox)userSubscription.Object;
            ComboBox.ObjectCollection items = userObj.Items;
            object val = cVal[i].Value;
            if (val.GetType().IsArray)
            {
              int len = ((Array)val).Length;
              while (items.Count < userSubscription.ElementIndex + len)
              {
                items.Add("");
              }
              int k = 0;
              foreach (object o in (Array)val)
              {
                items[userSubscription.ElementIndex + k++] = ValueToString(sub, o);
              }
            }
            else
            {
              while (items.Count < userSubscription.ElementIndex + 1)
              {
                items.Add("");
              }
              items[userSubscription.ElementIndex] = ValueToString(sub, cVal[i].Value);
            }
            continue;
          }
          // Same padding scheme as above for a ListBox; here a null property name means Items.
          if (userType == typeof(ListBox))
          {
            if (userSubscription.PropertyName == null || userSubscription.PropertyName == "Items")
            {
              ListBox userObj = (ListBox)userSubscription.Object;
              object val = cVal[i].Value;
              if (val.GetType().IsArray)
              {
                int len = ((Array)val).Length;
                while (userObj.Items.Count < userSubscription.ElementIndex + len)
                {
                  userObj.Items.Add("");
                }
                int k = 0;
                foreach (object o in (Array)val)
                {
                  userObj.Items[userSubscription.ElementIndex + k++] = ValueToString(sub, o);
                }
              }
              else
              {
                while (userObj.Items.Count < userSubscription.ElementIndex + 1)
                {
                  userObj.Items.Add("");
                }
                userObj.Items[userSubscription.ElementIndex] = ValueToString(sub, cVal[i].Value);
              }
              continue;
            }
          }
          if (userType == typeof(ListBox.ObjectCollection))
          {
            if (userSubscription.PropertyName == null || userSubscription.PropertyName == "Items")
            {
              ListBox.ObjectCollection userObj = (ListBox.ObjectCollection)userSubscription.Object;
              object val = cVal[i].Value;
              if (val.GetType().IsArray)
              {
                int len = ((Array)val).Length;
                while (userObj.Count < userSubscription.ElementIndex + len)
                {
                  userObj.Add("");
                }
                int k = 0;
                foreach (object o in (Array)val)
                {
                  userObj[userSubscription.ElementIndex + k++] = ValueToString(sub, o);
                }
              }
              else
              {
                while (userObj.Count < userSubscription.ElementIndex + 1)
                {
                  userObj.Add("");
                }
                userObj[userSubscription.ElementIndex] = ValueToString(sub, cVal[i].Value);
              }
              continue;
            }
          }
          if (userType == typeof(ListBox) && userSubscription.PropertyName == "Items")
          {
            ListBox userObj = (ListBox)userSubscription.Object;
            ListBox.ObjectCollection items = userObj.Items;
            object val = cVal[i].Value;
            if (val.GetType().IsArray)
            {
              int len = ((Array)val).Length;
              while (items.Count < userSubscription.ElementIndex + len)
              {
                items.Add("");
              }
              int k = 0;
              foreach (object o in (Array)val)
              {
                items[userSubscription.ElementIndex + k++] = ValueToString(sub, o);
              }
            }
            else
            {
              while (items.Count < userSubscription.ElementIndex + 1)
              {
                items.Add("");
              }
              items[userSubscription.ElementIndex] = ValueToString(sub, cVal[i].Value);
            }
            continue;
          }
          // ListView entries are ListViewItems: padding adds items with empty text, and values go
          // into each item's Text.
          if (userType == typeof(ListView))
          {
            if (userSubscription.PropertyName == null || userSubscription.PropertyName == "Items")
            {
              ListView userObj = (ListView)userSubscription.Object;
              object val = cVal[i].Value;
              if (val.GetType().IsArray)
              {
                int len = ((Array)val).Length;
                while (userObj.Items.Count < userSubscription.ElementIndex + len)
                {
                  userObj.Items.Add("");
                }
                int k = 0;
                foreach (object o in (Array)val)
                {
                  userObj.Items[userSubscription.ElementIndex + k++].Text = ValueToString(sub, o);
                }
              }
              else
              {
                while (userObj.Items.Count < userSubscription.ElementIndex + 1)
                {
                  userObj.Items.Add("");
                }
                userObj.Items[userSubscription.ElementIndex].Text = ValueToString(sub, cVal[i].Value);
              }
              continue;
            }
          }
          if (userType == typeof(ListView.ListViewItemCollection))
          {
            if (userSubscription.PropertyName == null || userSubscription.PropertyName == "Items")
            {
              ListView.ListViewItemCollection userObj = (ListView.ListViewItemCollection)userSubscription.Object;
              object val = cVal[i].Value;
              if (val.GetType().IsArray)
              {
                int len = ((Array)val).Length;
                while (userObj.Count < userSubscription.ElementIndex + len)
                {
                  userObj.Add("");
                }
                int k = 0;
                foreach (object o in (Array)val)
                {
                  userObj[userSubscription.ElementIndex + k++].Text = ValueToString(sub, o);
                }
              }
              else
              {
                while (userObj.Count < userSubscription.ElementIndex + 1)
                {
                  userObj.Add("");
                }
                userObj[userSubscription.ElementIndex].Text = ValueToString(sub, cVal[i].Value);
              }
              continue;
            }
          }
          // Sub-item collections are handled only when there is no property name. Any name falls
          // through to reflection on the collection object.
          if (userType == typeof(ListViewItem.ListViewSubItemCollection))
          {
            if (userSubscription.PropertyName == null)
            {
              ListViewItem.ListViewSubItemCollection userObj = (ListViewItem.ListViewSubItemCollection)userSubscription.Object;
              object val = cVal[i].Value;
              if (val.GetType().IsArray)
              {
                int len = ((Array)val).Length;
                while (userObj.Count < userSubscription.ElementIndex + len)
                {
                  userObj.Add("");
                }
                int k = 0;
                foreach (object o in (Array)val)
                {
                  userObj[userSubscription.ElementIndex + k++].Text = ValueToString(sub, o);
                }
              }
              else
              {
                while (userObj.Count < userSubscription.ElementIndex + 1)
                {
                  userObj.Add("");
                }
                userObj[userSubscription.ElementIndex].Text = ValueToString(sub, cVal[i].Value);
              }
              continue;
            }
          }
          // Arrays are ignored. With a Format, the scaled value is written back into
          // cVal[i].Value, so the error handler below would report the scaled value. A result
          // outside Minimum to Maximum makes the Value setter throw, and that exception is caught
          // below.
          if (userType == typeof(ProgressBar))
          {
            if (userSubscription.PropertyName == null || userSubscription.PropertyName == "Value")
            {
              ProgressBar userObj = (ProgressBar)userSubscription.Object;
              // there's no array of progress bars => stop if array arrives
              object val = cVal[i].Value;
              if (val.GetType().IsArray)
              {
                continue;
              }
              if (userSubscription.Format != null)
              {
                object o = cVal[i].Value;
                Transform(sub, ref o);
                cVal[i].Value = o;
              }
              userObj.Value = Convert.ToInt32(cVal[i].Value);
              continue;
            }
          }
          // Same rules as the ProgressBar branch above.
          if (userType == typeof(TrackBar))
          {
            if (userSubscription.PropertyName == null || userSubscription.PropertyName == "Value")
            {
              TrackBar userObj = (TrackBar)userSubscription.Object;
              // there's no array of track bars => stop if array arrives
              object val = cVal[i].Value;
              if (val.GetType().IsArray)
              {
                continue;
              }
              if (userSubscription.Format != null)
              {
                object o = cVal[i].Value;
                Transform(sub, ref o);
                cVal[i].Value = o;
              }
              userObj.Value = Convert.ToInt32(cVal[i].Value);
              continue;
            }
          }
          // An event-handler binding gets the raw value with its quality, timestamp and mapped
          // error. It is invoked synchronously on whichever thread DataChangedHandler chose for
          // this pass.
          if (userSubscription.Object.GetType() == typeof(DataBindEventHandler))
          {
            DataBindEventHandler userObj = (DataBindEventHandler)userSubscription.Object;

            DataBindInfo info = new DataBindInfo();
            info.Item = sub.UserSubscription;
            info.Value = cVal[i].Value;
            
            info.Timestamp = cVal[i].Timestamp;
            info.Quality = cVal[i].Quality;
            if (cVal[i].ResultID != null) {
              info.Error = opcxml.OpcErrorCode.GetOPCError(cVal[i].ResultID.Name, null);
            }
            // The user has to make sure that his code runs in the right context, i.e. write to databases,
            // build web pages etc. is fine everywhere, controls, textboxes etc. only in
            // the owner thread, etc.
            userObj.Invoke(this, info);

            continue;
          }
          // Reflection fallback: a missing property name defaults to Text and is stored on the
          // subscription for later updates. A property that does not exist leaves propInfo null,
          // and the next access throws into the catch.
          if (userSubscription.PropertyName == null)
            userSubscription.PropertyName = "Text";
          Type userObjectType = null;
          PropertyInfo propInfo = null;
          userObjectType = userSubscription.Object.GetType();
          propInfo = userObjectType.GetProperty(userSubscription.PropertyName);

          object targetValue = null;
          
          Type sourceType = cVal[i].Value.GetType();
          Type targetType = propInfo.PropertyType;
          Type targetElementType = propInfo.PropertyType.GetElementType();
          // A DataBindInfo property takes the value in its own type: the target type becomes the
          // source type, and the converted value is wrapped in a DataBindInfo below.
          if (targetType == typeof(DataBindInfo))
          {
            targetType = sourceType;
            targetElementType = sourceType.GetElementType();
          }
          // There are four cases: array to array converts element by element, array to scalar uses
          // the first element only, scalar to array yields a one-element array, and scalar to
          // scalar converts directly. String targets go through ValueToString, except array
          // elements without a Format. Other targets use Convert.ChangeType, then Transform when a
          // Format is set.
          if (sourceType.IsArray)
          {
            if (targetType.IsArray)
            {
              ArrayList newArr = new ArrayList();
              foreach (object o in (Array)cVal[i].Value)
              {
                object converted;
                if (userSubscription.Format != null)
                {
                  if (targetElementType == typeof(string))
                  {
                    converted = ValueToString(sub, o);
                  }
                  else
                  {
                    converted = Convert.ChangeType(o, targetElementType);
                    Transform(sub, ref converted);
                  }
                }
                else
                {
                  converted = Convert.ChangeType(o, targetElementType);
                }
                newArr.Add(converted);
              }
              // ToArray with the element type yields a typed array, such as Int32[], that the
              // property setter accepts.
              targetValue = newArr.ToArray(targetElementType);
            }
            else
            {
              // An empty source array leaves o null. A string target then gets an empty string, or
              // the error text if the item has an error.
              object o = null;
              foreach (object element in (Array)cVal[i].Value)
              {
                o = element;
                break;
              }
              if (targetType == typeof(string))
              {
                targetValue = ValueToString(sub, o);
              }
              else
              {
                targetValue = Convert.ChangeType(o, targetType);
                if (userSubscription.Format != null)
                  Transform(sub, ref targetValue);
              }
            }
          }
          else
          {
            if (targetType.IsArray)
            {
              object o;
              if (targetElementType == typeof(string))
              {
                o = ValueToString(sub, cVal[i].Value);
              }
              else
              {
                o = Convert.ChangeType(cVal[i].Value, targetElementType);
                if (userSubscription.Format != null)
                  Transform(sub, ref o);
              }
              ArrayList newArr = new ArrayList();
              newArr.Add(o);
              targetValue = newArr.ToArray(targetElementType);
            }
            else if (propInfo.PropertyType == typeof(string))
            {
              targetValue = ValueToString(sub, cVal[i].Value);
            }
            else
            {
              targetValue = Convert.ChangeType(cVal[i].Value, targetType);
              if (userSubscription.Format != null)
                Transform(sub, ref targetValue);
            }
          }
          // Tests the declared property type, because targetType was replaced above for
          // DataBindInfo targets.
          if (propInfo.PropertyType == typeof(DataBindInfo))
          {
            DataBindInfo info = new DataBindInfo();
            info.Item = sub.UserSubscription;
            info.Value = targetValue;
            if (cVal[i].ResultID != null)
            {
              info.Error = opcxml.OpcErrorCode.GetOPCError(cVal[i].ResultID.Name, null);
            }
            info.Quality = cVal[i].Quality;
            info.Timestamp = cVal[i].Timestamp;
            propInfo.SetValue(userSubscription.Object, info, null);
          }
          else
          {
            propInfo.SetValue(userSubscription.Object, targetValue, null);
          }
        }
        catch (Exception ae)
        {
          // A Stop during the pass ends it instead of reporting the failure.
          if (subscriptions == null)
            break;
          // The failure is reported with the raw received value, its quality, timestamp and mapped
          // error, together with the exception.
          if (userErrHandler != null)
          {
            DataBindInfo info = new DataBindInfo();
            info.Item = sub.UserSubscription;
            info.Value = cVal[i].Value;
            if (cVal[i].ResultID != null)
            {
              info.Error = opcxml.OpcErrorCode.GetOPCError(cVal[i].ResultID.Name, null);
            }
            info.Quality = cVal[i].Quality;
            info.Timestamp = cVal[i].Timestamp;
            userErrHandler.Invoke(this, info, ae);
          }
        }
      }
    }

    /// <summary>
    /// Computes (value + add) * multiply in the value's own numeric type and replaces val. Types
    /// not listed, such as bool or string, are left unchanged. Example: Int32 20 with add 5 and
    /// multiply 2 gives 50.
    /// </summary>
    private void Transform(Subscription item, ref object val)
    {
      DataBindSubscription userSubscription = item.UserSubscription;
      if (val.GetType() == typeof(System.Int32))
      {
        val = ((((Int32)val) + ((Int32)userSubscription.Format.add)) * ((Int32)userSubscription.Format.multiply));
      }
      else if (val.GetType() == typeof(System.UInt32))
      {
        val = ((((UInt32)val) + ((UInt32)userSubscription.Format.add)) * ((UInt32)userSubscription.Format.multiply));
      }
      else if (val.GetType() == typeof(System.Double))
      {
        val = ((((Double)val) + ((Double)userSubscription.Format.add)) * ((Double)userSubscription.Format.multiply));
      }
      else if (val.GetType() == typeof(System.Single))
      {
        val = ((((float)val) + ((float)userSubscription.Format.add)) * ((float)userSubscription.Format.multiply));
      }
      else if (val.GetType() == typeof(System.Int64))
      {
        val = ((((Int64)val) + ((Int64)userSubscription.Format.add)) * ((Int64)userSubscription.Format.multiply));
      }
      else if (val.GetType() == typeof(System.UInt64))
      {
        val = ((((UInt64)val) + ((UInt64)userSubscription.Format.add)) * ((UInt64)userSubscription.Format.multiply));
      }
      else if (val.GetType() == typeof(System.Int16))
      {
        // Arithmetic on 16-bit and 8-bit types happens in int and is cast back. In an unchecked
        // context, Byte 250 with add 10 and multiply 1 gives 260, which is stored as 4.
        val = (Int16)((((Int16)val) + ((Int16)userSubscription.Format.add)) * ((Int16)userSubscription.Format.multiply));
      }
      else if (val.GetType() == typeof(System.UInt16))
      {
        val = (UInt16)((((UInt16)val) + ((UInt16)userSubscription.Format.add)) * ((UInt16)userSubscription.Format.multiply));
      }
      else if (val.GetType() == typeof(System.Byte))
      {
        val = (Byte)((((Byte)val) + ((Byte)userSubscription.Format.add)) * ((Byte)userSubscription.Format.multiply));
      }
      else if (val.GetType() == typeof(System.SByte))
      {
        val = (SByte)((((SByte)val) + ((SByte)userSubscription.Format.add)) * ((SByte)userSubscription.Format.multiply));
      }
      else if (val.GetType() == typeof(System.Decimal))
      {
        // Decimal goes through Double for the add and multiply factors before they are converted
        // to Decimal.
        val = ((((Decimal)val) + ((Decimal)(Double)userSubscription.Format.add)) * ((Decimal)(Double)userSubscription.Format.multiply));
      }
    }

		/// <summary>
		/// A stored error on the subscription wins over any value and gives the error name text; a
		/// null value gives an empty string. Without a Format, or with an empty format string,
		/// plain ToString is used and quality is ignored.
		/// </summary>
		private string ValueToString(Subscription item, object val)
		{
			DataBindSubscription userSubscription = item.UserSubscription;
			if (item.Error != null)
			{
				return "***Error " + item.Error.Name;
			}
      if (val == null)
        return "";

			string str;
			if (userSubscription.Format == null || userSubscription.Format.format == "")
			{
				str = val.ToString();
			}
			else
			{
        // Numeric types get the same (value + add) * multiply as Transform before formatting, and
        // DateTime is formatted without scaling. Example: Double 1.5 with add 0.5, multiply 10 and
        // format F1 gives 20.0 in a culture using a period.
        if (val.GetType() == typeof(System.Int32))
        {
          str =
						(((((Int32)val) + (Int32)userSubscription.Format.add) * (Int32)userSubscription.Format.multiply).ToString(userSubscription.Format.format));
        }
        else if (val.GetType() == typeof(System.UInt32))
        {
          str =
            (((((UInt32)val) + (UInt32)userSubscription.Format.add) * ((UInt32)userSubscription.Format.multiply)).ToString(userSubscription.Format.format));
        }
        else if (val.GetType() == typeof(System.Double))
        {
          str =
            ((((Double)val) + ((Double)userSubscription.Format.add)) * ((Double)userSubscription.Format.multiply)).ToString(userSubscription.Format.format);
        }
        else if (val.GetType() == typeof(System.Single))
        {
          str =
            ((((float)val) + ((Single)userSubscription.Format.add)) * ((Single)userSubscription.Format.multiply)).ToString(userSubscription.Format.format);
        }
        else if (val.GetType() == typeof(System.Int64))
        {
          str =
            (((((Int64)val) + ((Int64)userSubscription.Format.add)) * ((Int64)userSubscription.Format.multiply)).ToString(userSubscription.Format.format));
        }
        else if (val.GetType() == typeof(System.UInt64))
        {
          str =
            ((((UInt64)val) + ((UInt64)userSubscription.Format.add)) * ((UInt64)userSubscription.Format.multiply)).ToString(userSubscription.Format.format);
        }
        else if (val.GetType() == typeof(System.Int16))
        {
          str =
            ((Int16)((((Int16)val) + ((Int16)userSubscription.Format.add)) * ((Int16)userSubscription.Format.multiply))).ToString(userSubscription.Format.format);
        }
        else if (val.GetType() == typeof(System.UInt16))
        {
          str =
            ((UInt16)((((UInt16)val) + ((UInt16)userSubscription.Format.add)) * ((UInt16)userSubscription.Format.multiply))).ToString(userSubscription.Format.format);
        }
        else if (val.GetType() == typeof(System.Byte))
        {
          str =
            ((Byte)((((Byte)val) + ((Byte)userSubscription.Format.add)) * ((Byte)userSubscription.Format.multiply))).ToString(userSubscription.Format.format);
        }
        else if (val.GetType() == typeof(System.SByte))
        {
          str =
            ((SByte)((((SByte)val) + ((SByte)userSubscription.Format.add)) * ((SByte)userSubscription.Format.multiply))).ToString(userSubscription.Format.format);
        }
        else if (val.GetType() == typeof(System.Decimal))
        {
          str =
            ((((Decimal)val) + ((Decimal)(Double)userSubscription.Format.add)) * ((Decimal)(Double)userSubscription.Format.multiply)).ToString(userSubscription.Format.format);
        }
        else if (val.GetType() == typeof(System.DateTime))
        {
          str = ((DateTime)val).ToString(userSubscription.Format.format);
        }
        else
        {
          str = val.ToString();
          }
				// Quality markers use the lower-cased name of QualityField. A name starting with
				// bad can blank the text, and any name other than good can append the quality in
				// parentheses; when both apply, only the parenthesised quality remains. They use
				// the item's current quality, which is shared by all elements of an array.
				if (item.Quality != null)
				{
					if (item.Quality.QualityField.ToString().ToLower().StartsWith("bad") && userSubscription.Format.showNoValueOnBadQuality)
					{
						str = "";
					}
					if (!item.Quality.QualityField.ToString().ToLower().Equals("good") && userSubscription.Format.showNonGoodQuality)
					{
						str = str + "(" + item.Quality + ")";
					}
				}
			}
			return str;
		}

    /// <summary>
    /// Joins the formatted elements with CRLF. A separator is added only once the text is
    /// non-empty, so leading elements that format to an empty string vanish: an empty element
    /// followed by a gives a, not a line break then a.
    /// </summary>
    private string ArrayToMultiLineString(Subscription item, object val)
    {
      string str = "";
      foreach (object o in (Array)val)
      {
        if (str != "")
          str = str + "\r\n";
        str = str + ValueToString(item, o);
      }
      return str;
    }

    /// <summary>
    /// One formatted string per element. For a multidimensional array, Length is the total count
    /// and elements come in row-major order.
    /// </summary>
    private string[] ArrayToStringArray(Subscription item, object val)
    {
      string[] strs = new String[((Array)val).Length];
      int i = 0;
      foreach (object o in (Array)val)
      {
        strs[i++] = ValueToString(item, o);
      }
      return strs;
    }
	}
}
