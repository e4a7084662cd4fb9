  /*
   * Exposes OPC XML-DA style SOAP operations on top of a COM OPC DA server. Each web method calls
   * ConnectwithAutoRelease first, which connects on demand and resets a release countdown. The
   * method then revises the locale, refreshes the cached server status when it is older than five
   * seconds, forwards the request to the DA server, and maps the results and error IDs back into
   * reply objects. A background thread disconnects the server once the countdown runs out and
   * drops the read/write group that Read and Write share. Subscriptions go through the shared
   * StaticData.SubscriptonHandler. Browse tries the DA3 browse first and falls back to the DA2
   * browse-position calls after a failure.
   */
  using System;
  using System.Collections;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Text;
  using System.Threading;
  using System.Web.Services;
  using OPC;
  using OPC.Common;
  using OPCDA;
  using OPCDA.NET;
  using opcxml;
  using StudioOpcManaged.XmlClient;
  using Tracer = StudioOpcManaged.XmlClient.Tracer;
  using System.Runtime.InteropServices;
  using System.Xml;
  using System.Windows.Forms;
  using System.Xml.Serialization;
  using System.Web.Services;
  using System.Web.Services.Protocols;
  using System.Web.Services.Description;
  using System.Security;
  using System.Security.Permissions;
  using System.Diagnostics;
  using xmldanet;
  using xmldanet.xmlda;
  using System.Security.Principal;
  using BrowseElement = xmldanet.xmlda.BrowseElement;
  using browseFilter = xmldanet.xmlda.browseFilter;
  using ItemValue = xmldanet.xmlda.ItemValue;
  using ItemProperty = xmldanet.xmlda.ItemProperty;
  using OPCQuality = xmldanet.xmlda.OPCQuality;
  using ServerStatus = xmldanet.xmlda.ServerStatus;
  namespace opcxml {

  /// <summary>
  /// The XmlInclude list lets the XML serializer write these array types when they sit in
  /// object-typed value fields of replies, such as item and property values.
  /// </summary>
  [System.Xml.Serialization.XmlInclude(typeof(decimal[]))]
  [System.Xml.Serialization.XmlInclude(typeof(ushort[]))]
  [System.Xml.Serialization.XmlInclude(typeof(uint[]))]
  [System.Xml.Serialization.XmlInclude(typeof(ulong[]))]
  [System.Xml.Serialization.XmlInclude(typeof(bool[]))]
  [System.Xml.Serialization.XmlInclude(typeof(sbyte[]))]
  [System.Xml.Serialization.XmlInclude(typeof(short[]))]
  [System.Xml.Serialization.XmlInclude(typeof(string[]))]
  [System.Xml.Serialization.XmlInclude(typeof(DateTime[]))]
  [System.Xml.Serialization.XmlInclude(typeof(float[]))]
  [System.Xml.Serialization.XmlInclude(typeof(int[]))]
  [System.Xml.Serialization.XmlInclude(typeof(long[]))]
  [System.Xml.Serialization.XmlInclude(typeof(object[]))]
  [System.Xml.Serialization.XmlInclude(typeof(double[]))]
  [ComVisible(true)]
  [WebService(Namespace = "http://opcfoundation.org/webservices/XMLDA/1.0/")]
  [SuppressUnmanagedCodeSecurity]
  [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.AllFlags)]
  [ReflectionPermission(SecurityAction.Demand, Unrestricted = true)]
  internal class daGateway {
    /// <summary>
    /// Owning service object that supplies the settings read here (ServerReleaseDelay,
    /// WaitAfterConnect, WaitAfterAddItems, ReadFromDevice) and whose DBSubscriptions the release
    /// thread clears.
    /// </summary>
    internal xmldanet.xmlda.OpcXmlDA Parent;
    /// <summary>
    /// When null, the server is connected by ProgID alone; otherwise this host is passed to Connect
    /// together with the ProgID.
    /// </summary>
    internal OPC.Common.Host hostInfo;
    /// <summary>
    /// Live DA server connection, null whenever not connected; ConnectwithAutoRelease sets it and
    /// ReleaseThread clears it, so every server call below depends on a preceding connect call.
    /// </summary>
    internal OpcServer Srv;
    internal int RingBufferSize;
    private string progID;
    /// <summary>
    /// Seconds left before automatic release. Every ConnectwithAutoRelease call sets it back to
    /// ServerReleaseDelay, ReleaseThread decrements it once per second, and a value of zero ends
    /// the countdown loop.
    /// </summary>
    private int delayCtr;
    /// <summary>
    /// Cleared on each new connection; while true, ReleaseThread stops counting down and instead
    /// watches the ASP data bind subscriptions.
    /// </summary>
    internal bool hasActiveDataBind;
    /// <summary>
    /// Culture names reported by the server, cached per connection; null means not yet queried, and
    /// entry zero serves as the default locale for replies.
    /// </summary>
    private string[] suppLocaleIDs;
    private OpcDataBind DataBindHnd;
    /// <summary>
    /// Time of the most recent ASP data bind call; ReleaseThread compares it with
    /// ServerReleaseDelay seconds to decide when to stop the data bind.
    /// </summary>
    internal DateTime lastASPDataBindCall;
    internal xmldanet.DataBind DataBindOwner;
    /// <summary>
    /// Release thread, null while none runs; checking it keeps a reconnect from starting a second
    /// countdown thread.
    /// </summary>
    private Thread myPT;
    /// <summary>
    /// Group shared by Read and Write, created on first use per connection and removed by
    /// ReleaseThread on disconnect.
    /// </summary>
    private OpcGroup rwGroup;
    /// <summary>
    /// Item cache bound to rwGroup; both are nulled together on release so they never refer to a
    /// disconnected server.
    /// </summary>
    private ItemsRWGroup rwItemList;
    /// <summary>
    /// Last status read from the server, reused by the request methods until SrvStatTime is more
    /// than 5000 ms old.
    /// </summary>
    private SERVERSTATUS SrvStat;
    /// <summary>
    /// True from a successful connect until ReleaseThread finishes; ConnectwithAutoRelease refuses
    /// with E_FAIL when this is true while Srv is null.
    /// </summary>
    private bool hasConnected;
    /// <summary>
    /// Starts at MinValue so the first age check always counts as stale and forces a status read.
    /// </summary>
    private DateTime SrvStatTime = DateTime.MinValue;
    /// <summary>
    /// Starts true; the first exception from DA3Browse sets it false for the life of this instance,
    /// so later Browse calls go straight to the DA2 path.
    /// </summary>
    private bool hasDA3support = true;

    /// <summary>
    /// Only stores the settings; no server connection is made until the first web method runs
    /// ConnectwithAutoRelease.
    /// </summary>
    internal daGateway(xmldanet.xmlda.OpcXmlDA parent, string ProgId, OPC.Common.Host hInfo, int rbSize) {
      Parent = parent;
      new StaticData();
      progID = ProgId;
      hostInfo = hInfo;
      RingBufferSize = rbSize;
    }

    /// <summary>
    /// Cancels every subscription of the shared handler and ends the countdown, so the release
    /// thread disconnects on its next wake-up.
    /// </summary>
    internal void Dispose() {
      if (StaticData.SubscriptonHandler != null) {
        StaticData.SubscriptonHandler.CancelAll();
      }

      // Zero stops ReleaseThread at its next check, at most about one second later, after which it
      // removes the group and disconnects.
      delayCtr = 0;
    }

    /// <summary>
    /// Must run at the start of each method that touches Srv. Each call pushes the release back to
    /// a full ServerReleaseDelay; with a delay of 30, calls at seconds 0 and 20 keep the server
    /// until about second 50. If t.ok() returns false, the call throws with t.m.
    /// </summary>
    internal void ConnectwithAutoRelease() {
      // check dynamic settings
      if (xmldanet.t.ok() == false)
        throw new Exception(xmldanet.t.m);

      //if the client tries to connect to a stopped server, return exception
      if (hasConnected && Srv == null) {
        // The flag is set but no connection exists, so the request is refused with E_FAIL instead
        // of reconnecting.
        Marshal.ThrowExceptionForHR(HRESULTS.E_FAIL);
      }

      //raise delay counter
      delayCtr = Parent.ServerReleaseDelay;

      //connect server, if it is not already connected
      if (Srv == null) {
        // Any failure below leaves Srv null, so the next request tries a fresh connection.
        try {
          // A new connection may be to a restarted server, so the cached locales are queried again
          // and the data bind state starts over.
          suppLocaleIDs = null;
          hasActiveDataBind = false;
          Srv = new OpcServer();
          int hr = 0;

          // A null host connects by ProgID alone; otherwise the host information selects where the
          // server is reached.
          if (hostInfo == null) {
            hr = Srv.Connect(progID);
          } else {
            hr = Srv.Connect(hostInfo, progID);
          }

          // A failed HRESULT becomes an exception carrying the text OpcErrorCode gives for that
          // code.
          if (HRESULTS.Failed(hr)) {
            string msg = OpcErrorCode.GetText(hr, null);
            throw new Exception(msg);
          }
        } catch (Exception ex) {
          // Resetting Srv before rethrowing keeps a half-made OpcServer from being used by the
          // next call.
          Srv = null;
          throw ex;
        }

        // Set only after success, so a failed first connect never triggers the refusal check
        // above.
        hasConnected = true;
        // Blocks the current request for WaitAfterConnect milliseconds before any item or status
        // work is sent to the new connection.
        if (Parent.WaitAfterConnect > 0) {
          Thread.Sleep(Parent.WaitAfterConnect);
        }

        //create the delayed release thread handler
        if (myPT == null) {
          myPT = new Thread(ReleaseThread);
          myPT.Name = "OPC Server delayed release";
          myPT.Start();
        }

      }
    }

    /// <summary>
    /// Wakes once per second and counts delayCtr down to zero, then removes rwGroup and
    /// disconnects. If ServerReleaseDelay is zero or less, the loop never runs and the disconnect
    /// follows right after the thread starts.
    /// </summary>
    private void ReleaseThread() {
      //count down the release delay,
      //then disconnect from the server
      while (delayCtr > 0) {
        Thread.Sleep(1000);

        // Dispose or the ASP branch below can zero the counter during the sleep; leaving at once
        // skips the remaining checks.
        if (delayCtr == 0)
          break;
        // When t.ok() returns false, the countdown is cut short and the server is released at
        // once.
        if (xmldanet.t.ok() == false) {
          delayCtr = 0;
        } else if (hasActiveDataBind == false) {
          delayCtr--;
        }

        //check if aspSubscription handler is terminating the OpcServer
        else if (DataBindHnd.subscriptions.hasOnlyASPsubscriptions() && lastASPDataBindCall.AddSeconds(Parent.ServerReleaseDelay) < DateTime.Now) {
          // With an active data bind the counter is not decremented. The server is released only
          // when every remaining subscription is an ASP one and no ASP call came within the last
          // ServerReleaseDelay seconds; then the data bind stops and the owner's subscription
          // references are cleared.
          DataBindHnd.Stop();
          DataBindOwner.Subscriptions = null;
          DataBindOwner.Parent.DBSubscriptions = null;
          delayCtr = 0;
        }

      }

      // Errors from removing the group or disconnecting are swallowed so the state reset after
      // this block always runs.
      try {
        if (rwGroup != null) {
          // The group is removed before Disconnect, while the server connection it belongs to
          // still exists.
          rwGroup.Remove(false);
        }
        //reset readWriteGroup and ItemList
        rwGroup = null;
        rwItemList = null;
        Srv.Disconnect();
      } catch {
        //do nothing
      }
      // Clearing these lets the next ConnectwithAutoRelease build a new connection and start a new
      // countdown thread.
      hasConnected = false;
      myPT = null;
      Srv = null;
    }

    //srv state
    [WebMethod]
    [SoapDocumentMethod("http://opcfoundation.org/webservices/XMLDA/1.0/GetStatus", RequestNamespace = "http://opcfoundation.org/webservices/XMLDA/1.0/", 
		  ResponseNamespace = "http://opcfoundation.org/webservices/XMLDA/1.0/", ParameterStyle = SoapParameterStyle.Wrapped, 
		  Use = SoapBindingUse.Literal)]
    internal ReplyBase GetStatus([XmlAttribute] string LocaleID, 
		  [XmlAttribute] string ClientRequestHandle, out ServerStatus Status) {

      // Vendor and version start with the wrapper's own text and a separator; the DA server's
      // values are appended once its status is known.
      Status = new ServerStatus();
      Status.VendorInfo = StaticData.WrapperVendorInfo + "  /  ";
      Status.ProductVersion = StaticData.WrapperVersion + "  /  ";
      Status.SupportedInterfaceVersions = StaticData.XmlServerInterface;

      //connect the server
      ConnectwithAutoRelease();

      // The reply is built before the status call so its locale and times are set even when the
      // server state is unknown.
      ReplyBase ReplyBase = new ReplyBase();
      ReplyBase.ClientRequestHandle = ClientRequestHandle;
      ReplyBase.RevisedLocaleID = revisedLocaleId(LocaleID);
      ReplyBase.RcvTime = DateTime.Now;
      ReplyBase.ReplyTime = DateTime.Now;

      // The state stays failed unless the status call below succeeds.
      ReplyBase.ServerState = xmldanet.xmlda.serverState.failed;

      //call da3
      int hr = Srv.GetStatus(out SrvStat);
      // A failed status call becomes a SOAP fault with text in the revised locale instead of a
      // reply.
      if (HRESULTS.Failed(hr)) {
        throw new SoapException(OpcErrorCode.GetText(hr, ReplyBase.RevisedLocaleID), OpcErrorCode.GetErrorID(hr));
      }

      // Stamping the time lets the other methods reuse this status for the next five seconds.
      SrvStatTime = DateTime.Now;

      // This is a first mapping of the state; the if-chain further down sets it again for the five
      // listed states.
      ReplyBase.ServerState = OXConvert.CvtServerState(SrvStat.eServerState);
      Status.StartTime = DateTime.FromFileTime(SrvStat.ftStartTime);

      hr = HRESULTS.S_OK;
      // The list is only queried while still null; revisedLocaleId has already run for this reply,
      // so it is normally filled by now.
      if (suppLocaleIDs == null) {
        hr = getOpcSrvLocaleIDs(out suppLocaleIDs);
      }

      // Only these three codes turn into a fault; any other failed code falls through and the
      // reply goes out with whatever list is cached.
      if (HRESULTS.Failed(hr)) {
        switch (hr) {
          case HRESULTS.E_INVALIDARG:
            throw new SoapException("Failed to get Locale IDs: E_INVALIDARG", OpcErrorCode.GetErrorID(hr));
          case HRESULTS.E_OUTOFMEMORY:
            throw new SoapException("Failed to get Locale IDs: E_OUTOFMEMORY", OpcErrorCode.GetErrorID(hr));
          case HRESULTS.E_FAIL:
            throw new SoapException("Failed to get Locale IDs: E_FAIL", OpcErrorCode.GetErrorID(hr));
        }
      }

      Status.SupportedLocaleIDs = suppLocaleIDs;

      // StatusInfo carries the enum member name of the server state as plain text.
      Status.StatusInfo = SrvStat.eServerState.ToString();

      // The builder starts from the prefixed ProductVersion; with major 3, minor 0 and build 12
      // the appended text is " V3.0.12".
      StringBuilder SbVersion = new StringBuilder(Status.ProductVersion, 60);
      SbVersion.AppendFormat(" V{0}.{1}.{2}", 
		  SrvStat.wMajorVersion, 
		  SrvStat.wMinorVersion, 
		  SrvStat.wBuildNumber);
      Status.ProductVersion = SbVersion.ToString();

      Status.VendorInfo += SrvStat.szVendorInfo;
      Status.StartTime = DateTime.FromFileTime(SrvStat.ftStartTime);

      // Each of the five known server states maps to the matching XML-DA state; any other value
      // keeps the result of the conversion above.
      if (SrvStat.eServerState == OPCSERVERSTATE.OPC_STATUS_FAILED) {
        ReplyBase.ServerState = serverState.failed;
      } else if (SrvStat.eServerState == OPCSERVERSTATE.OPC_STATUS_NOCONFIG) {
        ReplyBase.ServerState = serverState.noConfig;
      } else if (SrvStat.eServerState == OPCSERVERSTATE.OPC_STATUS_RUNNING) {
        ReplyBase.ServerState = serverState.running;
      } else if (SrvStat.eServerState == OPCSERVERSTATE.OPC_STATUS_SUSPENDED) {
        ReplyBase.ServerState = serverState.suspended;
      } else if (SrvStat.eServerState == OPCSERVERSTATE.OPC_STATUS_TEST) {
        ReplyBase.ServerState = serverState.test;
      }

      ReplyBase.ReplyTime = DateTime.Now;
      return ReplyBase;

    } // end GetStatus

    /// <summary>
    /// Turns the server's numeric locale IDs into culture names by scanning all .NET cultures for a
    /// matching LCID. An ID of 0 yields the current culture's name, inserted at the front so it
    /// becomes the default. IDs with no matching culture are dropped. Any code other than S_OK is
    /// returned unchanged with a null list.
    /// </summary>
    private int getOpcSrvLocaleIDs(out string[] localeIDs) {
      var cult = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures);
      int[] locales;
      int hr = Srv.QueryAvailableLocaleIDs(out locales);

      if (hr != HRESULTS.S_OK) {
        localeIDs = null;
        return hr;
      }

      ArrayList al = new ArrayList();
      // A null array from the server gives an empty list with S_OK, which revisedLocaleId later
      // replaces with its fallback.
      if (locales != null) {
        for (int i = 0; i < locales.Length; i++) {
          if (locales[i] == 0) {
            al.Insert(0, System.Globalization.CultureInfo.CurrentCulture.Name);
          } else {
            foreach (System.Globalization.CultureInfo cult_loop in cult) {
              if (cult_loop.LCID == locales[i]) {
                al.Add(cult_loop.Name);
                break;
              }
            }
          }
        }
      }

      localeIDs = (string[]) al.ToArray(typeof(string));
      return HRESULTS.S_OK;
    }

    /// <summary>
    /// Picks the reply locale. A null request gives the first supported locale, an exact match
    /// returns the request, and anything else falls back to the first supported entry. The match
    /// uses string equality, so it is case-sensitive; with supported ["de-DE","en-US"] a request
    /// for "en-us" yields "de-DE". Query failures are only traced, never thrown.
    /// </summary>
    internal string revisedLocaleId(string LocaleId) {
      int hr = 0;
      if (suppLocaleIDs == null) {
        hr = getOpcSrvLocaleIDs(out suppLocaleIDs);
      }

      if (HRESULTS.Failed(hr)) {
        switch (hr) {
          case HRESULTS.E_INVALIDARG:
            Tracer.Trace(TraceOption.connection, TraceVerbosity.traceWarning, "Failed to get Locale IDs: E_INVALIDARG");
            break;
          case HRESULTS.E_OUTOFMEMORY:
            Tracer.Trace(TraceOption.connection, TraceVerbosity.traceWarning, "Failed to get Locale IDs: E_OUTOFMEMORY");
            break;
          case HRESULTS.E_FAIL:
            Tracer.Trace(TraceOption.connection, TraceVerbosity.traceWarning, "Failed to get Locale IDs: E_FAIL");
            break;
        }
      }

      // When the server reports no usable locale, a one-entry list with "en" is cached so the
      // server is not queried again on this connection.
      if (suppLocaleIDs == null || suppLocaleIDs.Length == 0) {
        suppLocaleIDs = new string[1];
        suppLocaleIDs[0] = "en";
      }

      if (LocaleId == null) {
        return suppLocaleIDs[0];
      } else {
        foreach (string suppLocaleId in suppLocaleIDs) {
          if (suppLocaleId == LocaleId) {
            return suppLocaleId;
          }
        }

        return suppLocaleIDs[0];
      }
    }

    /// <summary>
    /// Connects, revises the locale and checks the cached status. If the server is failed,
    /// unconfigured or suspended, every item gets an E_SERVERSTATE result without asking the
    /// server. Otherwise PropertiesHandler fills the property lists.
    /// </summary>
    [WebMethod]
    [SoapDocumentMethod("http://opcfoundation.org/webservices/XMLDA/1.0/GetProperties", RequestNamespace = "http://opcfoundation.org/webservices/XMLDA/1.0/", 
		  ResponseNamespace = "http://opcfoundation.org/webservices/XMLDA/1.0/", ParameterStyle = SoapParameterStyle.Wrapped, 
		  Use = SoapBindingUse.Literal)]
    internal ReplyBase GetProperties(
      [XmlElement("ItemIDs")] ItemIdentifier[] ItemIDs, 
		  [XmlElement("PropertyNames")] XmlQualifiedName[] PropertyNames, 
		  [XmlAttribute] string LocaleID, [XmlAttribute] string ClientRequestHandle, 
		  [XmlAttribute] string ItemPath, 
		  [DefaultValue(false)][XmlAttribute] bool ReturnAllProperties, 
		  [DefaultValue(false)][XmlAttribute] bool ReturnPropertyValues, 
		  [DefaultValue(false)][XmlAttribute] bool ReturnErrorText, 
		  [XmlElement("PropertyLists")] out PropertyReplyList[] PropertyLists,
		  [XmlElement("Errors")] out OPCError[] Errors
		  ) {

      ConnectwithAutoRelease();

      // Errors starts as a 20-slot array that the OpcErrorCode and handler calls receive by ref.
      Errors = new OPCError[20];

      ReplyBase ReplyBase = new ReplyBase();
      ReplyBase.ClientRequestHandle = ClientRequestHandle;
      ReplyBase.RevisedLocaleID = revisedLocaleId(LocaleID);
      ReplyBase.RcvTime = DateTime.Now;

      ReplyBase.ServerState = xmldanet.xmlda.serverState.failed;

      // GetProperties gets no RequestOptions, so one is built holding only the handle and the
      // revised locale; its other members keep their defaults.
      RequestOptions Options = new RequestOptions();
      Options.ClientRequestHandle = ClientRequestHandle;
      Options.LocaleID = ReplyBase.RevisedLocaleID;

      // update sever status
      if (DateTime.Now.Subtract(SrvStatTime).TotalMilliseconds > 5000) {
        // Status is re-read at most every 5000 ms; the return code of this refresh is not checked.
        Srv.GetStatus(out SrvStat);
        SrvStatTime = DateTime.Now;

      }

      ReplyBase.ServerState = OXConvert.CvtServerState(SrvStat.eServerState);
      if ((SrvStat.eServerState == OPCSERVERSTATE.OPC_STATUS_FAILED) || (SrvStat.eServerState == OPCSERVERSTATE.OPC_STATUS_NOCONFIG) || (SrvStat.eServerState == OPCSERVERSTATE.OPC_STATUS_SUSPENDED)) {
        // set in the error mode
        PropertyLists = new PropertyReplyList[ItemIDs.Length];

        // One reply list per requested item, so the result lines up index by index with ItemIDs.
        int i;
        for (i = 0; i < PropertyLists.Length; i++) {
          PropertyLists[i] = new PropertyReplyList();
          PropertyLists[i].ResultID = OpcErrorCode.AddErrorID("E_SERVERSTATE", ref Errors, Options.LocaleID);
        }


        // This test reads Options.ReturnErrorText, unlike the normal path below, which tests the
        // ReturnErrorText attribute.
        if (Options.ReturnErrorText) {
          OpcErrorCode.ResizeErrorList(ref Errors);
        } else {
          Errors = null;
        }
        ReplyBase.ReplyTime = DateTime.Now;

        return ReplyBase;

      }

      // The handler talks to Srv directly and fills PropertyLists and the shared error list.
      PropertiesHandler PH = new PropertiesHandler();

      PH.CallHandler(Srv, Options, ItemIDs, PropertyNames, ItemPath, 
		  ReturnAllProperties, ReturnPropertyValues, out PropertyLists, ref Errors);

      // The error list is dropped from the reply unless the client asked for error texts.
      if (ReturnErrorText == false)
        Errors = null;

      ReplyBase.ReplyTime = DateTime.Now;
      return ReplyBase;
    } // end GetProperties

    [WebMethod]
    [SoapDocumentMethod("http://opcfoundation.org/webservices/XMLDA/1.0/Subscribe", RequestNamespace = "http://opcfoundation.org/webservices/XMLDA/1.0/", 
		  ResponseNamespace = "http://opcfoundation.org/webservices/XMLDA/1.0/", ParameterStyle = SoapParameterStyle.Wrapped, 
		  Use = SoapBindingUse.Literal)]
    internal ReplyBase Subscribe(
      RequestOptions Options, 
		  SubscribeRequestItemList ItemList, 
		  [XmlAttribute] bool ReturnValuesOnReply, 
		  [DefaultValue(0)][XmlAttribute] int SubscriptionPingRate, 
		  out SubscribeReplyItemList RItemList, 
		  [XmlElement("Errors")] out OPCError[] Errors, 
		  [XmlAttribute] out string ServerSubHandle) {

      // ServerSubHandle starts empty so the out value is set even if AddSubscription throws.
      Errors = new OPCError[20];
      ServerSubHandle = "";

      ReplyBase ReplyBase = new ReplyBase();
      // The connect happens after the reply object exists but before any server or handler work.
      ConnectwithAutoRelease();

      ReplyBase.ClientRequestHandle = Options.ClientRequestHandle;
      ReplyBase.RevisedLocaleID = revisedLocaleId(Options.LocaleID);
      Options.LocaleID = ReplyBase.RevisedLocaleID;
      ReplyBase.RcvTime = DateTime.Now;
      ReplyBase.ReplyTime = DateTime.Now;
      // commFault is only an initial value; the shared handler's view of the server state replaces
      // it at once.
      ReplyBase.ServerState = xmldanet.xmlda.serverState.commFault;

      // The handler is created by the first Subscribe and shared through StaticData; it keeps a
      // reference to this gateway.
      if (StaticData.SubscriptonHandler == null)
        StaticData.SubscriptonHandler = new Subscription(this);
      ReplyBase.ServerState = StaticData.SubscriptonHandler.OpcServerState;

      //check the input
      if (ItemList == null || ItemList.Items.Length == 0) {
        // An empty item list is rejected as a client fault with localized E_INVALIDARG text.
        string err = OpcErrorCode.GetText("E_INVALIDARG", Options.LocaleID);
        SoapException se = new SoapException(err, SoapException.ClientFaultCode);
        throw se;
      }

      SubscribeReplyItemList RPL = new SubscribeReplyItemList();

      if (ItemList.Items == null || ItemList.Items.Length == 0) {
        string err = OpcErrorCode.GetText("E_INVALIDARG", Options.LocaleID);
        SoapException se = new SoapException(err, SoapException.ClientFaultCode);
        throw se;
      }

      // One reply slot per requested item; AddSubscription leaves null the slots it cannot fill
      // from known values.
      RPL.Items = new SubscribeItemValue[ItemList.Items.Length];

      // -------------------------------
      // complete the request
      // first call OpcXml Subscribe
      //
      OpcRequestList OpcReq = new OpcRequestList();

      // Registers the subscription with the shared handler, which returns the new handle in
      // ServerSubHandle and may fill RPL for items it already knows.
      StaticData.SubscriptonHandler.AddSubscription(this, OpcReq, Options, ItemList, 
		  SubscriptionPingRate, ReplyBase.RevisedLocaleID, 
		  ref RPL, ref Errors, out ServerSubHandle);

      // If ReturnValuesOnReply is FALSE we return only the items already known
      //
      if (ReturnValuesOnReply == false) {
        // Only filled slots are returned, packed together; [v0, null, v2] becomes [v0, v2], and
        // all-null gives a null RItemList.
        int noItems = 0;
        for (int i = 0; i < RPL.Items.Length; i++) {
          if (RPL.Items[i] != null) {
            noItems++;
          }
        }

        // set the return values
        if (noItems == 0) {
          RItemList = null;
        } else {
          RItemList = new SubscribeReplyItemList();
          RItemList.Items = new SubscribeItemValue[noItems];
          int idxCopy = 0;
          for (int i = 0; i < RPL.Items.Length; i++) {
            if (RPL.Items[i] != null) {
              RItemList.Items[idxCopy] = RPL.Items[i];
              idxCopy++;
            }
          }
        } // endif (noItems == 0) {

      } else {

        // The full-length list is returned, and empty slots get blank values so the reply handlers
        // below can write into every index.
        RItemList = RPL;

        for (int idx = 0; idx < ItemList.Items.Length; idx++) {
          if (RItemList.Items[idx] == null) {
            RItemList.Items[idx] = new SubscribeItemValue();
          }
        } // end for

        // A zero result ends the call here: the reply keeps the handler's state and the error list
        // is resized whatever ReturnErrorText says.
        int hr = OpcReq.OpcSubscribeRequestList(ItemList, Options, ref RItemList, ref Errors);

        // set output values empty
        if (hr == 0) {
          OpcErrorCode.ResizeErrorList(ref Errors);
          return ReplyBase;
        }

        // update sever status
        if (DateTime.Now.Subtract(SrvStatTime).TotalMilliseconds > 5000) {
          // Status is refreshed at most every 5000 ms, as in the other methods.
          Srv.GetStatus(out SrvStat);
          SrvStatTime = DateTime.Now;

        }

        // Unlike Read and Write, a non-running server here aborts the whole call with E_FAIL
        // instead of giving per-item errors.
        if ((SrvStat.eServerState == OPCSERVERSTATE.OPC_STATUS_FAILED) || (SrvStat.eServerState == OPCSERVERSTATE.OPC_STATUS_NOCONFIG || SrvStat.eServerState == OPCSERVERSTATE.OPC_STATUS_SUSPENDED)) {
          Marshal.ThrowExceptionForHR(HRESULTS.E_FAIL);
        }

        // -- create group
        OpcGroup group = Srv.AddGroup("", true, 0, 0);
        // A temporary group used only to fetch initial values; it is removed again at the end of
        // this branch.
        if (group == null) {
          Marshal.ThrowExceptionForHR(HRESULTS.E_FAIL);
        }

        // -- create items
        OPCItemDef[] OpcItemDefs = new OPCItemDef[OpcReq.OpcItemListS.Length];
        // Fills one item definition per entry in OpcItemListS, in the same order, so the add
        // results line up with it.
        int index_I = 0;

        foreach (SubscribeRequestItem item in OpcReq.OpcItemListS) {
          // Items without their own path inherit the list-level ItemPath, and the choice is
          // written back into the item.
          if (item.ItemPath == null) {
            item.ItemPath = ItemList.ItemPath;
          }

          string itemPath = item.ItemPath;
          // VT_EMPTY asks the server for each item's canonical data type.
          OpcItemDefs[index_I] = new OPCItemDef(item.ItemName, true, 0, VarEnum.VT_EMPTY);
          OpcItemDefs[index_I].AccessPath = itemPath;

          index_I++;
        }

        // A call-level failure removes the temporary group before throwing, so no group is left on
        // the server.
        int hfail = group.AddItems(OpcItemDefs, out OPCDA.NET.OPCItemResult[] newItems);

        if (HRESULTS.Failed(hfail)) {
          group.Remove(true);
          Marshal.ThrowExceptionForHR(HRESULTS.E_FAIL);
        }

        // copy the handlers to the server request item list
        // for copy back of the revised data type to the sub-handler
        OpcReq.HandleSubscrItemReply(newItems, Options, ref RItemList, ref Errors);

        // Pause of WaitAfterAddItems milliseconds between adding the items and reading them.
        if (Parent.WaitAfterAddItems != 0)
          System.Threading.Thread.Sleep(Parent.WaitAfterAddItems);

        // read the values
        OPCDATASOURCE opcDS = OPCDATASOURCE.OPC_DS_CACHE;
        // Cache reads are the default; the ReadFromDevice setting makes every initial read go to
        // the device.
        if (Parent.ReadFromDevice)
          opcDS = OPCDATASOURCE.OPC_DS_DEVICE;

        // Reads through the server handles gathered in OpcReq.srvHnd, and OpcReq.ReadResult
        // receives the per-item results.
        int readHr = group.Read(opcDS, OpcReq.srvHnd, out OpcReq.ReadResult);

        if (HRESULTS.Failed(readHr)) {
          group.Remove(true);
          Marshal.ThrowExceptionForHR(HRESULTS.E_FAIL);
        }

        // Moves the read values, qualities and errors into RItemList and the error list.
        OpcReq.HandleSubscrReadReply(Options, ref RItemList, ref Errors);

        // we got new values for some items which returned null
        // ==> copy them to the SubscriptionHandlers ItemList
        SubsItemListArr SeLb = StaticData.SubscriptonHandler.ClientItemLists.FindHandle(ServerSubHandle);

        // Index i of RItemList is matched to ItemDef[i] of the new subscription. Value, quality,
        // timestamp and result are copied only where the handler stored a definition whose value
        // is still null, so values it already holds are kept.
        for (int i = 0; i < RItemList.Items.Length; i++) {
          if (SeLb.ItemLists.ItemDef[i] != null 
            && SeLb.ItemLists.ItemDef[i].Value.Value == null) {
            SeLb.ItemLists.ItemDef[i].Value.Value = RItemList.Items[i].ItemValue.Value;
            SeLb.ItemLists.ItemDef[i].Value.Quality = RItemList.Items[i].ItemValue.Quality;
            SeLb.ItemLists.ItemDef[i].Value.Timestamp = RItemList.Items[i].ItemValue.Timestamp;
            SeLb.ItemLists.ItemDef[i].Value.TimestampSpecified = RItemList.Items[i].ItemValue.TimestampSpecified;
            SeLb.ItemLists.ItemDef[i].Value.ResultID = RItemList.Items[i].ItemValue.ResultID;
          }
        }

        // remove the temp OPC group
        group.Remove(true);
      }

      // Error texts are kept only when the options ask for them.
      if (Options.ReturnErrorText) {
        OpcErrorCode.ResizeErrorList(ref Errors);
      } else {
        Errors = null;
      }

      // Reaching this point reports the server as running, whatever the handler reported earlier.
      ReplyBase.ServerState = serverState.running;
      ReplyBase.ReplyTime = DateTime.Now;

      return ReplyBase;
    } // end SubscribeMehtod

    [WebMethod]
    [SoapDocumentMethod("http://opcfoundation.org/webservices/XMLDA/1.0/SubscriptionPolledRefresh", RequestNamespace = "http://opcfoundation.org/webservices/XMLDA/1.0/", 
		  ResponseNamespace = "http://opcfoundation.org/webservices/XMLDA/1.0/", ParameterStyle = SoapParameterStyle.Wrapped, 
		  Use = SoapBindingUse.Literal)]
    internal ReplyBase SubscriptionPolledRefresh(
      RequestOptions Options, 
		  [XmlElement("ServerSubHandles")] string[] ServerSubHandles, 
      [XmlAttribute] DateTime HoldTime,
      [XmlIgnore][XmlAttribute] bool HoldTimeSpecified, 
		  [DefaultValue(0)][XmlAttribute] int WaitTime, 
		  [DefaultValue(false)][XmlAttribute] bool ReturnAllItems, 
		  [XmlElement("InvalidServerSubHandles")] out string[] InvalidServerSubHandles, 
		  [XmlElement("RItemList")] out SubscribePolledRefreshReplyItemList[] RItemList, 
		  [XmlElement("Errors")] out OPCError[] Errors, 
		  [DefaultValue(false)][XmlAttribute] out bool DataBufferOverflow) {
      // Errors starts as a 20-slot array that ClientPoll fills by ref.
      Errors = new OPCError[20];

      ReplyBase ReplyBase = new ReplyBase();

      ReplyBase.ClientRequestHandle = Options.ClientRequestHandle;
      // The locale is passed through unrevised; this method makes no server call and does not
      // connect.
      ReplyBase.RevisedLocaleID = Options.LocaleID;
      Options.LocaleID = ReplyBase.RevisedLocaleID;
      ReplyBase.RcvTime = DateTime.Now;
      ReplyBase.ReplyTime = DateTime.Now;

      if (StaticData.SubscriptonHandler == null) {
        // Without a handler no subscription can exist, so every handle is reported invalid and no
        // items are returned.
        InvalidServerSubHandles = ServerSubHandles;
        RItemList = null;
        DataBufferOverflow = false;

      } else {
        // delegate to the subscription handler
        StaticData.SubscriptonHandler.ClientPoll(Options, HoldTime, HoldTimeSpecified, WaitTime, ServerSubHandles, 
		    ReturnAllItems, out InvalidServerSubHandles, out RItemList, ref Errors, out DataBufferOverflow);
      }

      if (Options.ReturnErrorText) {
        OpcErrorCode.ResizeErrorList(ref Errors);
      } else {
        Errors = null;
      }

      // Takes the handler's view of the server state; without a handler the reply reports running.
      if (StaticData.SubscriptonHandler != null) {
        ReplyBase.ServerState = StaticData.SubscriptonHandler.OpcServerState;

      } else {
        ReplyBase.ServerState = serverState.running;
      }

      ReplyBase.ReplyTime = DateTime.Now;
      return ReplyBase;
    } // end SubscriptionPolledRefresh

    [WebMethod]
    [SoapDocumentMethod("http://opcfoundation.org/webservices/XMLDA/1.0/SubscriptionCancel", RequestNamespace = "http://opcfoundation.org/webservices/XMLDA/1.0/", 
		  ResponseNamespace = "http://opcfoundation.org/webservices/XMLDA/1.0/", ParameterStyle = SoapParameterStyle.Wrapped, 
		  Use = SoapBindingUse.Literal)]
    internal void SubscriptionCancel(
      [XmlAttribute] string ServerSubHandle, 
		  [XmlAttribute] ref string ClientRequestHandle) {
      // With no handler, any handle is unknown, so an E_INVALIDHANDLE client fault is raised in
      // the first cached locale, or "en-US" if none is cached.
      if (StaticData.SubscriptonHandler == null) {
        string localeId = "en-US";
        if (suppLocaleIDs != null && suppLocaleIDs.Length > 0 && suppLocaleIDs[0] != null) {
          localeId = suppLocaleIDs[0];
        }

        string err = OpcErrorCode.GetText("E_INVALIDHANDLE", localeId);
        SoapException se = new SoapException(err, SoapException.ClientFaultCode);
        throw se;
      }

      // The handler removes the subscription and may update ClientRequestHandle, which goes back
      // to the client.
      StaticData.SubscriptonHandler.Cancel(ServerSubHandle, ref ClientRequestHandle);

    } // end SubscriptionCancel

    //browse services
    [WebMethod]
    [SoapDocumentMethod("http://opcfoundation.org/webservices/XMLDA/1.0/Browse", RequestNamespace = "http://opcfoundation.org/webservices/XMLDA/1.0/", 
		  ResponseNamespace = "http://opcfoundation.org/webservices/XMLDA/1.0/", ParameterStyle = SoapParameterStyle.Wrapped, 
		  Use = SoapBindingUse.Literal)]
    internal ReplyBase Browse(
		  [XmlElement("PropertyNames")] XmlQualifiedName[] PropertyNames,
		  [XmlAttribute] string LocaleID, 
		  [XmlAttribute] string ClientRequestHandle, 
		  [XmlAttribute] string ItemPath, 
		  [XmlAttribute] string ItemName, 
		  [XmlAttribute] ref string ContinuationPoint, 
		  [DefaultValue(0)][XmlAttribute] int MaxElementsReturned, 
		  [DefaultValue(browseFilter.all)][XmlAttribute] browseFilter BrowseFilter, 
		  [XmlAttribute] string ElementNameFilter, 
		  [XmlAttribute] string VendorFilter, 
		  [DefaultValue(false)][XmlAttribute] bool ReturnAllProperties, 
		  [DefaultValue(false)][XmlAttribute] bool ReturnPropertyValues, 
		  [DefaultValue(false)][XmlAttribute] bool ReturnErrorText, 
		  [XmlElement("Elements")] out BrowseElement[] Elements, 
		  [XmlElement("Errors")] out OPCError[] Errors, 
		  [DefaultValue(false)][XmlAttribute] out bool MoreElements) {

      // ItemName is appended to ItemPath to form the node to browse. DA3 is tried first; otherwise
      // flat namespaces are listed only at the root, and hierarchical ones are listed branches
      // first, then leaves, together capped at MaxElementsReturned and filtered by
      // BrowsePermission. Property lookup follows for leaf items.
      ConnectwithAutoRelease();

      ReplyBase ReplyBase=new ReplyBase();
      ReplyBase.ClientRequestHandle=ClientRequestHandle;
      ReplyBase.RevisedLocaleID=revisedLocaleId(LocaleID);
      ReplyBase.RcvTime=DateTime.Now;
      
      // Replaced by the cached status below once it has been refreshed.
      ReplyBase.ServerState=serverState.failed;

      Errors=new OPCError[20];
      MoreElements=false;
      BrowseElement[] Braches=null;
      BrowseElement[] Leaves=null;
      // Zero means no limit from the client; it is replaced by a cap of 100000.
      if(MaxElementsReturned==0){MaxElementsReturned=100000;}
      if(ItemPath == null){ItemPath="";}
      if(ItemName == null){ItemName="";}
      // The two parts are joined with no separator: ItemPath "Plant." and ItemName "Line1" give
      // "Plant.Line1"; ItemName is then cleared.
      ItemPath+=ItemName;
      ItemName="";

      // Counts of accepted branches and leaves; only these many entries of Braches and Leaves are
      // copied into Elements.
      int noElements=0;
      int leafElements=0;
      string ElementFilter=ElementNameFilter;
      // The DA2 calls need a pattern, so an empty filter becomes "*"; DA3Browse still receives the
      // original ElementNameFilter.
      if(ElementNameFilter==null || ElementNameFilter==""){ElementFilter="*";}

      // update sever status
      if(DateTime.Now.Subtract(SrvStatTime).TotalMilliseconds>5000){Srv.GetStatus(out SrvStat);SrvStatTime=DateTime.Now;}
      // The server state is taken from the status cache, refreshed first if older than five
      // seconds.
      ReplyBase.ServerState=OXConvert.CvtServerState(SrvStat.eServerState);


      
      //D A 3 -- begin
      if(hasDA3support == true){
        // On success the DA3 results are returned at once. Any exception turns DA3 off for all
        // later calls and this same request continues on the DA2 path. DA3Browse gets the raw
        // LocaleID, not the revised one.
        try{
          DA3Browse(PropertyNames, LocaleID, ItemPath, ref ContinuationPoint, MaxElementsReturned, BrowseFilter, ElementNameFilter, VendorFilter, ReturnAllProperties, ReturnPropertyValues, out Elements, out Errors, out MoreElements);
          return ReplyBase;
        } catch{hasDA3support=false;}
        
      }
			
			//D A 3 - end

      OPCNAMESPACETYPE OrgType=Srv.QueryOrganization();

      // flat namespace
      if (OrgType == OPCNAMESPACETYPE.OPC_NS_FLAT){
        // if an item is selected return null
        if(ItemPath == null || ItemPath == ""){
          // In a flat namespace only the root has children; a non-empty path gives an empty
          // result.
          int result;
          ArrayList BList;
          // A flat namespace has no branches, so a branch-only filter gives an empty list without
          // calling the server.
          if(BrowseFilter == browseFilter.branch){
            BList=new ArrayList();
            result=0;
          }else{
            result=Srv.BrowseCurrentBranch(OPCBROWSETYPE.OPC_FLAT,ElementFilter,VarEnum.VT_EMPTY,OPCACCESSRIGHTS.OPC_UNKNOWN, out BList);
          }
          if(result==HRESULTS.S_OK && BList.Count>0){
            int maxElements=BList.Count;
            // The array is sized to the smaller of the name count and the limit; the loop below
            // breaks before it could overrun.
            if(maxElements>MaxElementsReturned){maxElements=MaxElementsReturned;}
            Leaves=new BrowseElement[maxElements];

            // A rejected element does not advance leafElements, so the next name overwrites its
            // slot; if name 2 is rejected, name 3 takes slot 2.
            BrowsePermission RO=new BrowsePermission();
            for(int idx=0;idx<BList.Count;idx++){
              Leaves[leafElements]=new BrowseElement();
              string itemName=BList[idx].ToString();
              Leaves[leafElements].ItemName=itemName;
              Leaves[leafElements].Name=itemName;
              Leaves[leafElements].ItemPath=null;
              Leaves[leafElements].IsItem=true;
              Leaves[leafElements].HasChildren=false;
              if(RO.ItemAllowed(Leaves[leafElements]) == true){
                leafElements++;
              }
              // MoreElements is set as soon as the accepted count reaches the limit, before
              // checking whether any names remain.
              if(leafElements >= MaxElementsReturned){
                MoreElements=true;
                break;
              }
            }  
          }
        }
      } else{
        // hierarchical, move to current branche
        int result=Srv.ChangeBrowsePosition(OPCBROWSEDIRECTION.OPC_BROWSE_TO,ItemPath);
        // Some servers refuse BROWSE_TO, for example when the target is an item without
        // permission. For E_FAIL and E_INVALIDARG the position is rebuilt by hand; other failures
        // abort.
        if(HRESULTS.Failed(result)){
          // if changing mode to item without permission the server is going
          // to generate an exception, which we ignore
          if(result==HRESULTS.E_FAIL || result==HRESULTS.E_INVALIDARG){
            // Moves up until the server stops returning S_OK, which leaves the position at the
            // root.
            do{} while(Srv.ChangeBrowsePosition(OPCBROWSEDIRECTION.OPC_BROWSE_UP, "")==HRESULTS.S_OK);
            if(ItemPath!=""){
              char[] delimcChars={'.'};
              // Descends one dot-separated segment at a time: "A.B.C" goes down to "A", then "B",
              // then "C"; a failing segment aborts with E_FAIL.
              string[] values=ItemPath.Split(delimcChars);
              foreach (string s in values){
                try{
                  result=Srv.ChangeBrowsePosition(OPCBROWSEDIRECTION.OPC_BROWSE_DOWN,s);
                  if(HRESULTS.Failed(result)){
                    Marshal.ThrowExceptionForHR(result);
                  }
                }catch{
                  Marshal.ThrowExceptionForHR(HRESULTS.E_FAIL);
                }
              }
            }
          }else{  
            // Any other failure to reach the path ends the browse with a COM exception.
            Marshal.ThrowExceptionForHR(HRESULTS.E_FAIL);
          }
        }
        
        // read a branch if needed
        if(BrowseFilter != browseFilter.item){
          ArrayList ItemNames;
          // Branches are listed unless the client asked for items only.
          result=Srv.BrowseCurrentBranch(OPCBROWSETYPE.OPC_BRANCH, ElementFilter, VarEnum.VT_EMPTY, OPCACCESSRIGHTS.OPC_UNKNOWN, out ItemNames);
          if(result==HRESULTS.S_OK && ItemNames.Count>0){
            int maxElements=ItemNames.Count;
            if(maxElements > MaxElementsReturned){maxElements=MaxElementsReturned;}
            Braches=new BrowseElement[maxElements];

            BrowsePermission RO=new BrowsePermission();
            for(int idx=0; idx < ItemNames.Count; idx++){
              // add an branch element to the return list
              Braches[noElements]=new BrowseElement();
              Braches[noElements].ItemPath=null;
              // GetItemID builds the full item ID from the current path and the short branch name.
              Braches[noElements].ItemName=Srv.GetItemID(ItemPath,ItemNames[idx].ToString());
              Braches[noElements].Name=ItemNames[idx].ToString();
              Braches[noElements].IsItem=false;
              // Each branch is assumed to have children; the checks below clear this when the
              // branch cannot be entered or is empty.
              Braches[noElements].HasChildren=true;

              // now test for permission and existing child elements
              if(RO.ItemAllowed(Braches[noElements]) == true){
                bool removeChildren=false;
                // For servers whose vendor info starts with this prefix, the code moves by full
                // item ID with BROWSE_TO instead of stepping down by name, and returns the same
                // way further down.
                if(SrvStat.szVendorInfo.ToUpper().StartsWith("KEP")){
                  result=Srv.ChangeBrowsePosition(OPCBROWSEDIRECTION.OPC_BROWSE_TO, Braches[noElements].ItemName);
                } else{
                  result=Srv.ChangeBrowsePosition(OPCBROWSEDIRECTION.OPC_BROWSE_DOWN,ItemNames[idx].ToString());
                }
                // A branch that cannot be entered is still listed, but reported without children.
                if(HRESULTS.Failed(result)){
                  removeChildren=true;
                } else {

                  ArrayList ChildBranch;
                  // A branch counts as having children if it holds at least one sub-branch or one
                  // leaf, whatever the client's name filter.
                  int hr = Srv.BrowseCurrentBranch(OPCBROWSETYPE.OPC_BRANCH, "*", VarEnum.VT_EMPTY, OPCACCESSRIGHTS.OPC_UNKNOWN, out ChildBranch);
                  if (hr != HRESULTS.S_OK || ChildBranch.Count == 0) {
                    ArrayList ChildLeaves;
                    int parentIsEmpty = Srv.BrowseCurrentBranch(OPCBROWSETYPE.OPC_LEAF, "*", VarEnum.VT_EMPTY, OPCACCESSRIGHTS.OPC_UNKNOWN, out ChildLeaves);
                    if (parentIsEmpty != HRESULTS.S_OK || ChildLeaves.Count == 0) {
                      removeChildren=true;
                    }
                  }

                  // change back to the parent
                  if(SrvStat.szVendorInfo.ToUpper().StartsWith("KEP")){
                    // The position must return to the parent, since the next branch and the leaf
                    // listing are read relative to it; a failure aborts with E_FAIL.
                    result=Srv.ChangeBrowsePosition(OPCBROWSEDIRECTION.OPC_BROWSE_TO,ItemPath);
                  }else{
                    result=Srv.ChangeBrowsePosition(OPCBROWSEDIRECTION.OPC_BROWSE_UP,"");
                  }
                  if(HRESULTS.Failed(result)){Marshal.ThrowExceptionForHR(HRESULTS.E_FAIL);}
                }

                // The flag is cleared only after the position is back at the parent, so the
                // element stays accepted either way.
                if(removeChildren==true){Braches[noElements].HasChildren=false;}

                noElements++;
              }

              // reduce number of elements in list
              if(noElements >= MaxElementsReturned){
                // The branch limit uses the branch count alone; leaves are then limited by the
                // combined count.
                MoreElements=true;
                break;
              }

            }
          }
        }
        
        // read the leaves if needed
        if(BrowseFilter != browseFilter.branch){
          ArrayList ItemNames;
          // Leaves are listed unless the client asked for branches only, at the same position as
          // the branches.
          result=Srv.BrowseCurrentBranch(OPCBROWSETYPE.OPC_LEAF, ElementFilter, VarEnum.VT_EMPTY, OPCACCESSRIGHTS.OPC_UNKNOWN, out ItemNames);
          if(result==HRESULTS.S_OK && ItemNames.Count>0){
            int maxElements=ItemNames.Count;
            if(maxElements > MaxElementsReturned){maxElements=MaxElementsReturned;}
            // Sized to the smaller of the leaf count and the limit; the combined check below stops
            // earlier when branches already used part of the limit.
            Leaves=new BrowseElement[maxElements];

            BrowsePermission RO=new BrowsePermission();

            // add the leaf elements to the return list
            for(int idx=0; idx < ItemNames.Count; idx++){
              Leaves[leafElements]=new BrowseElement();
              Leaves[leafElements].ItemPath=null;
              // Leaf item IDs are built from the current path and the short name, like branch IDs.
              Leaves[leafElements].ItemName=Srv.GetItemID(ItemPath,ItemNames[idx].ToString());
              Leaves[leafElements].Name=ItemNames[idx].ToString();
              Leaves[leafElements].IsItem=true;
              Leaves[leafElements].HasChildren=false;

              // now test for permission
              if(RO.ItemAllowed(Leaves[leafElements]) == true){
                leafElements++;
              }

              // reduce number of elements in list
              if(noElements + leafElements >= MaxElementsReturned){
                // The cap counts branches and leaves together: with a limit of 10 and 7 accepted
                // branches, the listing stops after 3 accepted leaves.
                MoreElements=true;
                break;
              }
            }
          }
        }
      }

      // now return the results
      Elements=new BrowseElement[noElements + leafElements];
      // Elements holds the accepted branches first and then the accepted leaves, in server order.
      for(int idx=0; idx < noElements; idx++){
        Elements[idx]=new BrowseElement();
        Elements[idx] = Braches[idx];
      }

      for(int idx=0; idx < leafElements; idx++){
        Elements[noElements + idx]=new BrowseElement();
        Elements[noElements + idx] = Leaves[idx];
      }

      // test if properties are requested
      bool hasProperties = false;
      // Naming any property counts as a request, just like ReturnAllProperties.
      if(PropertyNames != null && PropertyNames.Length>0){hasProperties=true;}

      if(ReturnAllProperties == true || hasProperties == true){
        RequestOptions Options=new RequestOptions();
        Options.ClientRequestHandle=ClientRequestHandle;
        // Options.LocaleID is still null at this point, so this gives the first supported locale.
        Options.LocaleID=revisedLocaleId(Options.LocaleID);

        // Only item elements get properties; a result made only of branches skips the property
        // call.
        int reqCtr=0;
        for (int idx = 0; idx < Elements.Length; idx++) {
          if (Elements[idx].IsItem){reqCtr++;}
        }

        // get the properties only if leaf-items are found
        if(reqCtr>0){
          // The identifiers carry only the item name; item path and handle stay unset.
          ItemIdentifier[] Items=new ItemIdentifier[reqCtr];
          int idxCtr=0;

          for (int idx = 0; idx < Elements.Length; idx++) {
            if(Elements[idx].IsItem){
              Items[idxCtr]=new ItemIdentifier();
              Items[idxCtr].ItemName=Elements[idx].ItemName;
              idxCtr++;
            }
          }

          PropertyReplyList[] PropertyLists;
          PropertiesHandler PH = new PropertiesHandler();

          // A null ItemPath is passed because each item name is already a full item ID.
          PH.CallHandler(Srv, Options, Items, PropertyNames, null, ReturnAllProperties, ReturnPropertyValues, out PropertyLists, ref Errors);

          // PropertyLists follows the order of Items, so idxCtr walks both in step while the loop
          // skips branch elements. Properties are set only where the element has none yet.
          idxCtr=0;
          for (int idx = 0; idx < Elements.Length; idx++) {
            if (Elements[idx].IsItem) {
              if (Elements[idx].Properties == null && PropertyLists != null && PropertyLists[idxCtr] != null) {
                Elements[idx].Properties = PropertyLists[idxCtr].Properties;
              }
              idxCtr++;
            }
          }
        }
      }

      // Error texts are kept only when the client asked for them; otherwise the list is dropped.
      if(ReturnErrorText == true){OpcErrorCode.ResizeErrorList(ref Errors);}
      else {Errors = null;}

      ReplyBase.ReplyTime=DateTime.Now;
      return(ReplyBase);
    } // end Browse

    //read methods
    [WebMethod]
    [SoapDocumentMethod("http://opcfoundation.org/webservices/XMLDA/1.0/Read", RequestNamespace = "http://opcfoundation.org/webservices/XMLDA/1.0/", 
		  ResponseNamespace = "http://opcfoundation.org/webservices/XMLDA/1.0/", ParameterStyle = SoapParameterStyle.Wrapped, 
		  Use = SoapBindingUse.Literal)]
    internal ReplyBase Read(
      RequestOptions Options, 
		  ReadRequestItemList ItemList, 
		  out ReplyItemList RItemList, 
		  [XmlElement("Errors")] out OPCError[] Errors) {

      // Connects, validates the input and pre-fills one reply item per request item.
      // OpcReadRequestList runs next, and a zero result fails every item with E_FAIL. After the
      // status check, items are added to the shared rwGroup and read. The read is repeated once
      // after 500 ms when the first result has no value and no error.
      ConnectwithAutoRelease();

      ReplyBase ReplyBase = new ReplyBase();
      ReplyBase.ClientRequestHandle = Options.ClientRequestHandle;
      ReplyBase.RevisedLocaleID = revisedLocaleId(Options.LocaleID);
      Options.LocaleID = ReplyBase.RevisedLocaleID;
      ReplyBase.RcvTime = DateTime.Now;

      // Replaced by the cached status once the request passes the checks below.
      ReplyBase.ServerState = serverState.failed;

      //check the input
      if(ItemList == null || ItemList.Items.Length == 0){
        // An empty item list is rejected as a client fault with localized E_INVALIDARG text.
        string err=OpcErrorCode.GetText("E_INVALIDARG", Options.LocaleID);
        SoapException SE = new SoapException(err, SoapException.ClientFaultCode);
        throw(SE);
      }

      // prepare return value
      RItemList=new ReplyItemList();

      if(ItemList.Items == null || ItemList.Items.Length == 0){
        string err=OpcErrorCode.GetText("E_INVALIDARG", Options.LocaleID);
        SoapException SE = new SoapException(err, SoapException.ClientFaultCode);
        throw(SE);
      }

      // Reply items match request items by index. Name and path are echoed only on request, but
      // the client handle is always echoed.
      RItemList.Items=new ItemValue[ItemList.Items.Length];

      for (int i = 0; i < ItemList.Items.Length; i++) {
        RItemList.Items[i]=new ItemValue();

        ReadRequestItem item = ItemList.Items[i];
        if (Options.ReturnItemName) {
          RItemList.Items[i].ItemName=item.ItemName;
        }
        if (Options.ReturnItemPath) {
          RItemList.Items[i].ItemPath=item.ItemPath;
        }
        RItemList.Items[i].ClientItemHandle=item.ClientItemHandle;
      }

      // init the errors
      Errors = new OPCError[20];

      // -----------------------------------
      // complete the request
      // first call OpcXml Read
      //
      OpcRequestList OpcReq = new OpcRequestList();
      // OpcReadRequestList works on the request first and fills OpcItemListR, the items that still
      // need the server; a zero result means the request could not be handled.
      int hr = OpcReq.OpcReadRequestList(ItemList, Options, ref RItemList, ref Errors);

      // set output values empty
      if(hr == 0){
        for(int i=0;i<ItemList.Items.Length;i++){
          // Every item gets an E_FAIL result, and the reply keeps the failed state set above.
          RItemList.Items[i].ResultID=OpcErrorCode.AddErrorID("E_FAIL",ref Errors,Options.LocaleID);
        }
        
        if(Options.ReturnErrorText){
          OpcErrorCode.ResizeErrorList(ref Errors);
        } else{
          Errors=null;
        }
        return ReplyBase;
      }

      // update sever status
      if(DateTime.Now.Subtract(SrvStatTime).TotalMilliseconds>5000){
        // Status is refreshed at most every 5000 ms and feeds the server state of the reply.
        Srv.GetStatus(out SrvStat);
        SrvStatTime=DateTime.Now;
      }

      ReplyBase.ServerState=OXConvert.CvtServerState(SrvStat.eServerState);

      // if the server is not running return errors
      if((SrvStat.eServerState == OPCSERVERSTATE.OPC_STATUS_FAILED) ||
        (SrvStat.eServerState == OPCSERVERSTATE.OPC_STATUS_NOCONFIG) ||
        (SrvStat.eServerState == OPCSERVERSTATE.OPC_STATUS_SUSPENDED)){
        // set in the error mode
        for(int i=0;i<ItemList.Items.Length;i++){
          // With the server not running, every item gets an E_SERVERSTATE result and no group or
          // read is attempted.
          RItemList.Items[i].ResultID=OpcErrorCode.AddErrorID("E_SERVERSTATE",ref Errors,Options.LocaleID);
        }

        if(Options.ReturnErrorText){
          OpcErrorCode.ResizeErrorList(ref Errors);
        } else{
          Errors=null;
        }
        ReplyBase.ReplyTime=DateTime.Now;

        return ReplyBase;
      }

      // create a group
      if(rwGroup == null){
        // Created once per connection and shared with Write. If creation fails, every item gets
        // E_FAIL and rwGroup stays null, so the next call tries again.
        rwGroup = Srv.AddGroup("", true, 0, 0);
        if(rwGroup != null){
          rwItemList = new ItemsRWGroup(rwGroup);
        } else{
          for(int i=0;i<ItemList.Items.Length;i++){
            RItemList.Items[i].ResultID=OpcErrorCode.AddErrorID("E_FAIL",ref Errors,Options.LocaleID);
          }

          if(Options.ReturnErrorText){
            OpcErrorCode.ResizeErrorList(ref Errors);
          } else{
            Errors=null;
          }
          return ReplyBase;
        }
      }

      // Cache is the default, but one item with a MaxAge of exactly 0 switches the whole read to
      // the device; with three items and one MaxAge of 0, all three are read from the device.
      OPCDATASOURCE DataSource=OPCDATASOURCE.OPC_DS_CACHE;

      // -- create items
      OPCItemDef[] OpcItemDefs = new OPCItemDef[OpcReq.OpcItemListR.Length];
      int index_I = 0;

      foreach (ReadRequestItem item in OpcReq.OpcItemListR) {

        // test for the max age
        if (item.MaxAgeSpecified && 0 == item.MaxAge) {
          DataSource=OPCDATASOURCE.OPC_DS_DEVICE;
        }

        // conver requestet data type
        VarEnum RequestedDataType = VarEnum.VT_EMPTY;
        // A requested type is converted to a VarEnum; with none, VT_EMPTY asks for the canonical
        // type.
        if(item.ReqType != null){
          RequestedDataType = OXConvert.CvtDataType(item.ReqType);
        }

        // check the item path
        if(item.ItemPath == null){
          // Items without their own path inherit the list-level ItemPath, and the choice is
          // written back into the item.
          item.ItemPath = ItemList.ItemPath;
        }
        string itemPath = item.ItemPath;
        // Definitions follow the order of OpcItemListR, so the handles and results below line up
        // with it.
        OpcItemDefs[index_I] = new OPCItemDef(item.ItemName, true, 0, RequestedDataType);
        OpcItemDefs[index_I].AccessPath = itemPath;

        index_I++;
      }

      // cal the add items
      ItemRWGroup[] newItems = rwItemList.getItemDefs(OpcItemDefs);
      
      // copy the handlers to the server request item list
      // for copy back of the revised data type
      OpcReq.HandleReadAddItemReply(newItems, Options, ref RItemList, ref Errors);
      
      // Any exception in this block, including a failed read code, reaches the client as a COM
      // exception with E_FAIL.
      try{
        if(Parent.WaitAfterAddItems != 0){
          System.Threading.Thread.Sleep(Parent.WaitAfterAddItems);
        }

        // read from the device if configured
        if(Parent.ReadFromDevice){
          // The ReadFromDevice setting overrides the cache choice for every item of this read.
          DataSource = OPCDATASOURCE.OPC_DS_DEVICE;
        }

        // Reads through the server handles gathered in OpcReq.srvHnd, and OpcReq.ReadResult
        // receives the per-item results.
        int readHr = rwGroup.Read(DataSource, OpcReq.srvHnd, out OpcReq.ReadResult);

        if(OpcReq.ReadResult != null && OpcReq.ReadResult.Length > 0 && OpcReq.ReadResult[0].DataValue == null && OpcReq.ReadResult[0].Error == HRESULTS.S_OK) { // Delay on DA 2 server returning errors on initial value if in cache mode

          // Only the first result is checked, and the read is repeated a single time after the 500
          // ms pause.
          System.Threading.Thread.Sleep(500);
          readHr = rwGroup.Read(DataSource, OpcReq.srvHnd, out OpcReq.ReadResult);

        }

        if(HRESULTS.Failed(readHr)){
          Marshal.ThrowExceptionForHR(readHr);
        }
      } catch{
        Marshal.ThrowExceptionForHR(HRESULTS.E_FAIL);
      }

      // Moves the read values, qualities, timestamps and errors into the reply items.
      OpcReq.HandleReadReply(Options, ref RItemList, ref Errors);

      if(Options.ReturnErrorText){
        OpcErrorCode.ResizeErrorList(ref Errors);
      } else{
        Errors=null;
      }

      ReplyBase.ReplyTime=DateTime.Now;
      return ReplyBase;

    } // end ReadMethod

    //write methods
    [WebMethod]
    [SoapDocumentMethod("http://opcfoundation.org/webservices/XMLDA/1.0/Write", RequestNamespace = "http://opcfoundation.org/webservices/XMLDA/1.0/", 
		  ResponseNamespace = "http://opcfoundation.org/webservices/XMLDA/1.0/", ParameterStyle = SoapParameterStyle.Wrapped, 
		  Use = SoapBindingUse.Literal)]
    internal ReplyBase Write(
      RequestOptions Options, 
		  WriteRequestItemList ItemList, 
		  [XmlAttribute] bool ReturnValuesOnReply, 
		  out ReplyItemList RItemList, 
		  [XmlElement("Errors")] out OPCError[] Errors) {

      // Connects, validates the input and pre-fills the reply items. OpcWriteRequestList runs
      // next, and a zero result fails every item with E_FAIL. After the status check, items are
      // added to the shared rwGroup and written, with value, quality and timestamp when DA3 is in
      // use, or plain values otherwise. Per-item write results go back through HandleWriteReply.
      ConnectwithAutoRelease();

      ReplyBase ReplyBase = new ReplyBase();
      ReplyBase.ClientRequestHandle = Options.ClientRequestHandle;
      ReplyBase.RevisedLocaleID=revisedLocaleId(Options.LocaleID);
      Options.LocaleID = ReplyBase.RevisedLocaleID;
      ReplyBase.RcvTime = DateTime.Now;

      // Replaced by the cached status once the request passes the checks below.
      ReplyBase.ServerState = serverState.failed;

      //check the input
      if(ItemList == null || ItemList.Items.Length == 0){
        // An empty item list is rejected as a client fault with localized E_INVALIDARG text.
        string err=OpcErrorCode.GetText("E_INVALIDARG",Options.LocaleID);
        SoapException SE = new SoapException(err,SoapException.ClientFaultCode);
        throw(SE);
      }

      // prepare return value
      RItemList = new ReplyItemList();

      if(ItemList.Items == null || ItemList.Items.Length == 0){
        string err=OpcErrorCode.GetText("E_INVALIDARG",Options.LocaleID);
        SoapException SE = new SoapException(err,SoapException.ClientFaultCode);
        throw(SE);
      }

      // Reply items match request items by index; ReturnValuesOnReply echoes the value the client
      // sent, not a value read back from the server.
      RItemList.Items = new ItemValue[ItemList.Items.Length];

      for (int i = 0; i < ItemList.Items.Length; i++) {
        RItemList.Items[i] = new ItemValue();
        ItemValue itemVal = ItemList.Items[i];

        if (Options.ReturnItemName) {
          RItemList.Items[i].ItemName = itemVal.ItemName;
        }
        if (Options.ReturnItemPath) {
          RItemList.Items[i].ItemPath = itemVal.ItemPath;
        }
        RItemList.Items[i].ClientItemHandle = itemVal.ClientItemHandle;

        if (ReturnValuesOnReply) {
          RItemList.Items[i].Value = itemVal.Value;
        }
        // The timestamp is the gateway's local time when the reply is built, not a time from the
        // server.
        if (Options.ReturnItemTime) {
          RItemList.Items[i].TimestampSpecified = true;
          RItemList.Items[i].Timestamp = DateTime.Now;
        }
      }

      // init the errors
      Errors = new OPCError[20];

      // -- complete the request
      // -- first call OpcXml Write
      OpcRequestList OpcReq = new OpcRequestList();

      // OpcWriteRequestList fills OpcItemListW, WriteValues and the quality and timestamp arrays
      // used below; a zero result means the request could not be handled.
      int hr = OpcReq.OpcWriteRequestList(ItemList, Options, ref RItemList, ref Errors, Options.LocaleID);

      // set output values empty
      if (hr == 0) {
        for (int i = 0; i < ItemList.Items.Length; i++) {
          // Every item gets an E_FAIL result, and the reply keeps the failed state set above.
          RItemList.Items[i].ResultID = OpcErrorCode.AddErrorID("E_FAIL", ref Errors, Options.LocaleID);
        }

        if (Options.ReturnErrorText) {
          OpcErrorCode.ResizeErrorList(ref Errors);
        } else {
          Errors = null;
        }
        return ReplyBase;
      }

      // update sever status
      if(DateTime.Now.Subtract(SrvStatTime).TotalMilliseconds>5000){
        // Status is refreshed at most every 5000 ms and feeds the server state of the reply.
        Srv.GetStatus(out SrvStat);
        SrvStatTime = DateTime.Now;
      }

      ReplyBase.ServerState = OXConvert.CvtServerState(SrvStat.eServerState);

      // if the server is not running return errors
      if ((SrvStat.eServerState == OPCSERVERSTATE.OPC_STATUS_FAILED) || (SrvStat.eServerState == OPCSERVERSTATE.OPC_STATUS_NOCONFIG) || (SrvStat.eServerState == OPCSERVERSTATE.OPC_STATUS_SUSPENDED)) {
        // set in the error mode
        for(int i=0;i<ItemList.Items.Length;i++){
          // With the server not running, every item gets an E_SERVERSTATE result and nothing is
          // written.
          RItemList.Items[i].ResultID=OpcErrorCode.AddErrorID("E_SERVERSTATE",ref Errors,Options.LocaleID);
        }

        if(Options.ReturnErrorText){
          OpcErrorCode.ResizeErrorList(ref Errors);
        } else{
          Errors=null;
        }

        ReplyBase.ReplyTime = DateTime.Now;

        ReplyBase.ServerState = OXConvert.CvtServerState(SrvStat.eServerState);

        return ReplyBase;
      }

      // create a group
      if(rwGroup == null){
        // Same lazy creation as in Read; a failed creation fails every item and leaves rwGroup
        // null for a retry.
        rwGroup = Srv.AddGroup("", true, 0, 0);
        if(rwGroup != null){
          rwItemList = new ItemsRWGroup(rwGroup);
        } else{
          for(int i=0;i<ItemList.Items.Length;i++){
            RItemList.Items[i].ResultID=OpcErrorCode.AddErrorID("E_FAIL",ref Errors,Options.LocaleID);
          }
          if(Options.ReturnErrorText){
            OpcErrorCode.ResizeErrorList(ref Errors);
          } else{
            Errors=null;
          }
          return ReplyBase;
        }
      }

      // -- create items
      OPCItemDef[] OpcItemDefs = new OPCItemDef[OpcReq.OpcItemListW.Length];
      int index_I = 0;

      // Items without their own path inherit the list-level ItemPath; VT_EMPTY below leaves the
      // data type to the server.
      foreach (ItemValue item in OpcReq.OpcItemListW) {
        // check the item paths
        if(item.ItemPath == null){
          item.ItemPath = ItemList.ItemPath;
        }
        string itemPath = item.ItemPath;
        OpcItemDefs[index_I] = new OPCItemDef(item.ItemName, true, 0, VarEnum.VT_EMPTY);
        OpcItemDefs[index_I].AccessPath = itemPath;

        index_I++;
      }

      // call the OPC write method with the aligned opc item list
      ItemRWGroup[] newItems = rwItemList.getItemDefs(OpcItemDefs);

      // copy the handlers to the server request item list
      // for copy back of the revised data type
      OpcReq.HandleWriteAddItemReply(newItems, Options, ref RItemList, ref Errors);

      // wait a monent to allow the server to complete the request
      // some servers report errors while writing to soon (siemens)
      if(Parent.WaitAfterAddItems != 0)System.Threading.Thread.Sleep(Parent.WaitAfterAddItems);

      // write the value to the server
      int[] ErrorsOpc = null;
      // A failed call-level result or an exception marks every item failed; HandleWriteReply then
      // runs on whatever per-item codes exist.
      try{
        int hrFailed = HRESULTS.S_OK;
        // TargetIsOPCDA3 is shared through StaticData. An E_NOINTERFACE reply from WriteVQT clears
        // it for every later write and retries this one with a plain Write; other failures leave
        // it set.
        if (StaticData.TargetIsOPCDA3 == true) {
          try {
            // Builds one VQT entry per server handle, using the value, quality and timestamp at
            // the same index; an unspecified timestamp is sent as MinValue with TimestampSpecified
            // false.
            OPCDA.NET.ItemValue[] ivv = new OPCDA.NET.ItemValue[OpcReq.srvHnd.Length];
            for (int i = 0; i < ivv.Length; i++) {
              ivv[i] = new OPCDA.NET.ItemValue();
              ivv[i].ServerHandle = OpcReq.srvHnd[i];
              ivv[i].Value = OpcReq.WriteValues[i];
              ivv[i].Quality = OpcReq.WriteQualities[i];
              ivv[i].QualitySpecified = OpcReq.WriteQualitiesSpec[i];
              if (OpcReq.WriteTimestampsSpec[i]) {
                ivv[i].Timestamp = OpcReq.WriteTimestamps[i];
              } else {
                ivv[i].Timestamp = DateTime.MinValue;
              }
              ivv[i].TimestampSpecified = OpcReq.WriteTimestampsSpec[i];
            }
            hrFailed = rwGroup.WriteVQT(ivv);
            // On success the per-item error codes are taken from the entries, in server-handle
            // order.
            if (HRESULTS.Succeeded(hrFailed)) {
              ErrorsOpc = new int[ivv.Length];
              for (int i = 0; i < ivv.Length; i++) {
                ErrorsOpc[i] = ivv[i].Error;
              }
            } else if (hrFailed == HRESULTS.E_NOINTERFACE) {
              StaticData.TargetIsOPCDA3 = false;
              hrFailed = rwGroup.Write(OpcReq.srvHnd, OpcReq.WriteValues, out ErrorsOpc);
            }
          } catch (Exception) {
            // Any exception on the DA3 path becomes E_FAIL for this call; the plain Write is not
            // tried in that case.
            hrFailed = HRESULTS.E_FAIL;
          }
        } else {
          hrFailed = rwGroup.Write(OpcReq.srvHnd, OpcReq.WriteValues, out ErrorsOpc);
        }

        // A call-level failure gives every item a result for that same HRESULT.
        if(HRESULTS.Failed(hrFailed)){
          for(int i=0;i<ItemList.Items.Length;i++){
            RItemList.Items[i].ResultID=OpcErrorCode.AddErrorID(hrFailed,ref Errors,Options.LocaleID);
          }
        }
      } catch{
        // An exception from the plain Write gives every item E_FAIL.
        for(int i=0;i<ItemList.Items.Length;i++){
          RItemList.Items[i].ResultID=OpcErrorCode.AddErrorID("E_FAIL",ref Errors,Options.LocaleID);
        }
      }

      // check if any error occured
      OpcReq.HandleWriteReply(ErrorsOpc, Options, ref RItemList, ref Errors);

      // Error texts are kept only when the options ask for them.
      if(Options.ReturnErrorText){
        OpcErrorCode.ResizeErrorList(ref Errors);
      } else{
        Errors=null;
      }

      ReplyBase.ReplyTime=DateTime.Now;

      return ReplyBase;
      
    } // end WriteMethod
 
    /// <summary>
    /// Stores the owner and handle that ReleaseThread reads while hasActiveDataBind is true, and
    /// binds the new data bind to Srv as it is at call time.
    /// </summary>
    internal OpcDataBind CreateDataBind(xmldanet.DataBind dbOwner, object form, int rate) {
      DataBindOwner=dbOwner;
      DataBindHnd=new OpcDataBind(this,form,Srv,rate);
      return(DataBindHnd);
    } // end CreateDataBind

    /// <summary>
    /// Runs the DA3 browse on Srv and converts its elements to XML-DA form. Exceptions are not
    /// caught here; Browse takes them as the signal to switch to the DA2 path.
    /// </summary>
    private void DA3Browse(
		  XmlQualifiedName[] PropertyNames, 
		  string LocaleID, string ItemName, ref string ContinuationPoint, int MaxElementsReturned, browseFilter BrowseFilter, 
		  string ElementNameFilter, string VendorFilter, 
		  bool ReturnAllProperties, bool ReturnPropertyValues, 
		  out BrowseElement[] Elements, 
		  out OPCError[] Errors, 
		  out bool MoreElements) {
      // The out values are set first so they are defined when the server returns no elements.
      Elements = null;
      Errors = null;

      // The DA3 filter is taken as the XML-DA filter value plus one, which relies on both enums
      // listing the same filters in the same order.
      OPCDA.NET.browseFilter Filter = (OPCDA.NET.browseFilter)((int) BrowseFilter + 1);

      int[] PropIDs=null;
      int idx;

      // Requested property names are mapped to numeric IDs in order; with no names, a null ID list
      // goes to the server.
      if(PropertyNames != null){
        PropIDs=new int[PropertyNames.Length];
        for(idx=0; idx < PropIDs.Length; idx++){
          PropIDs[idx] = PropertiesHandler.GetPropertyId(PropertyNames[idx].Name);
        }
      }

      // The server fills ContinuationPoint and MoreElements for paging; MaxElementsReturned
      // arrives here already replaced with 100000 when the client sent 0.
      OPCDA.NET.BrowseElement[] dataRes=Srv.Browse(ItemName, ref ContinuationPoint, MaxElementsReturned, Filter, ElementNameFilter, VendorFilter, ReturnAllProperties, ReturnPropertyValues, PropIDs, out MoreElements);

      if(dataRes != null){
        Elements=new BrowseElement[dataRes.Length];

        for(int k=0; k < Elements.Length; k++){
          Elements[k]=new BrowseElement();

          Elements[k].HasChildren=dataRes[k].HasChildren;
          Elements[k].IsItem=dataRes[k].IsItem;
          // Only the item ID is copied; ItemPath of each element stays unset.
          Elements[k].ItemName=dataRes[k].ItemID;
          Elements[k].Name=dataRes[k].Name;

          // fill in item properties
          if(dataRes[k].Properties != null){
            Elements[k].Properties=new ItemProperty[dataRes[k].Properties.Length];
            for(int l=0; l < Elements[k].Properties.Length; l++){
              Elements[k].Properties[l]=new ItemProperty();
              // Names and descriptions come from the numeric property ID, the name in the given
              // locale.
              Elements[k].Properties[l].Name=PropertiesHandler.GetPropertyQName(dataRes[k].Properties[l].ID, LocaleID);
              Elements[k].Properties[l].Description=PropertiesHandler.GetPropertyDescription(dataRes[k].Properties[l].ID);
              // fill in the property values
              if(ReturnPropertyValues == true){
                if(dataRes[k].Properties[l].ID==1){ // data type
                  XmlQualifiedName newValue=OXConvert.CvtDataType(Convert.ToInt16(dataRes[k].Properties[l].Value));
                  Elements[k].Properties[l].Value=newValue;    
                } else if(dataRes[k].Properties[l].ID==3){ // quality
                  OPCQuality newValue=OpcQualityConv.newQualityLimitStatus((short) dataRes[k].Properties[l].Value);
                  Elements[k].Properties[l].Value=newValue;
                } else if(dataRes[k].Properties[l].ID==5){ // access rights
                  XmlQualifiedName newValue=OXConvert.CvtAccRights(Convert.ToInt16(dataRes[k].Properties[l].Value));
                  Elements[k].Properties[l].Value=newValue.Name;
                } else if(dataRes[k].Properties[l].ID==7){ // EU type
                  string newValue=PropertiesHandler.ConvertEuType(Convert.ToInt16(dataRes[k].Properties[l].Value));
                  Elements[k].Properties[l].Value=newValue;
                } else {
                  Elements[k].Properties[l].Value=dataRes[k].Properties[l].Value;
                }
              } 
            }
          }
        }
      }

    } // end DA3Browse

  } // end Class 
} // end namespace 
