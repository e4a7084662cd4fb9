/*
 * Gives one client object for OPC XML-DA calls and picks its backend lazily. Connect runs at the
 * start of every operation and inspects Url. An http, https, net.tcp or net.pipe address gets a
 * Service proxy; any other string is parsed into host, program id and account, and an
 * opcxml.daGateway is built from them. Every synchronous, Begin and End method then forwards to
 * the backend that was created, with a non-null OpcDA selecting the gateway path. Settings made
 * before the first call are held in private fields and copied to the proxy inside Connect; after
 * that the properties read and write the proxy directly.
 */
using System;
using System.Net;

using System.Xml;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace xmldanet.xmlda {
	/// <summary>
	/// The XmlInclude list registers these array types with XmlSerializer, so values declared as
	/// object can be serialized when they hold arrays of any listed element type.
	/// </summary>
	[WebServiceBinding(Name="Service", Namespace="http://opcfoundation.org/webservices/XMLDA/1.0/")]
    [XmlInclude(typeof(bool[]))]
    [XmlInclude(typeof(sbyte[]))]
    [XmlInclude(typeof(short[]))]
    [XmlInclude(typeof(int[]))]
    [XmlInclude(typeof(long[]))]
    [XmlInclude(typeof(ushort[]))]
    [XmlInclude(typeof(uint[]))]
    [XmlInclude(typeof(ulong[]))]
    [XmlInclude(typeof(float[]))]
    [XmlInclude(typeof(double[]))]
    [XmlInclude(typeof(decimal[]))]
    [XmlInclude(typeof(DateTime[]))]
    [XmlInclude(typeof(string[]))]
    [XmlInclude(typeof(object[]))]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class OpcXmlDA {
		/// <summary>
		/// Holding values for the four connection properties until a Service proxy exists; Connect
		/// copies them onto it, and they are not updated from the proxy afterwards.
		/// </summary>
		private string _UserAgent = null;
		private System.Net.IWebProxy _Proxy = null;
		/// <summary>
		/// Default timeout; Connect copies it to the proxy only when it is non-zero, so setting 0
		/// leaves the proxy's own default in place.
		/// </summary>
		private int _Timeout = 10000;
		private System.Net.ICredentials _Credentials = null;

        /// <summary>
        /// Must be set before the first operation, because Connect calls ToLower on it and a null
        /// Url throws NullReferenceException there.
        /// </summary>
        public string Url;

        public string UserAgent
        {
            // Once the proxy exists its value wins, so a value set on the proxy directly is what
            // this returns.
            get
            {
                if (XmlDA != null)
                {
                    return XmlDA.UserAgent;
                }
                else
                {
                    return _UserAgent;
                }
            }
            set
            {
                // Stored even when the proxy exists, so the field and the proxy agree if the proxy
                // is read later.
                _UserAgent = value;
                if (XmlDA != null)
                {
                    XmlDA.UserAgent = value;
                }
            }
        }
        public System.Net.IWebProxy Proxy
        {
            // Same pattern as UserAgent: proxy value after Connect, held field before it.
            get
            {
                if (XmlDA != null)
                {
                    return XmlDA.Proxy;
                }
                else
                {
                    return _Proxy;
                }
            }
            set
            {
                _Proxy = value;
                if (XmlDA != null)
                {
                    XmlDA.Proxy = value;
                }
            }
        }
        /// <summary>
        /// Also read by Connect on the gateway path, where a Basic credential is split into domain,
        /// user name and password for the COM host.
        /// </summary>
        public System.Net.ICredentials Credentials
        {
            get
            {
                if (XmlDA != null)
                {
                    return XmlDA.Credentials;
                }
                else
                {
                    return _Credentials;
                }
            }
            set
            {
                _Credentials = value;
                if (XmlDA != null)
                {
                    XmlDA.Credentials = value;
                }
            }
        }
        /// <summary>
        /// With no proxy (before Connect, or on the gateway path) this returns the held field,
        /// 10000 unless changed.
        /// </summary>
        public int Timeout
        {
            get
            {
                if (XmlDA != null)
                {
                    return XmlDA.Timeout;
                }
                else
                {
                    return _Timeout;
                }
            }
            set
            {
                _Timeout = value;
                if (XmlDA != null)
                {
                    XmlDA.Timeout = value;
                }
            }
        }

        /// <summary>
        /// Set at the end of a successful Connect and never cleared in this class, so each later
        /// Connect returns right after the license check.
        /// </summary>
        private bool connected;
        /// <summary>
        /// Created only for web-service style URLs; each operation uses it when OpcDA is null.
        /// </summary>
        internal Service	XmlDA = null;
        /// <summary>
        /// Created only for non web-service URLs; a non-null value sends every operation to the
        /// gateway.
        /// </summary>
        internal opcxml.daGateway OpcDA = null;

        internal object     Parent = null;
        /// <summary>
        /// Default 120, settable only through OpcDaDisconnectIdleTime, which enforces a minimum of
        /// 10.
        /// </summary>
        internal int        ServerReleaseDelay = 120;
        internal bool       ReadFromDevice = false;
        /// <summary>
        /// Both wait fields start at 0 and are capped at 2000 by their public setters.
        /// </summary>
        internal int        WaitAfterConnect = 0;
        internal int        WaitAfterAddItems = 0;
        /// <summary>
        /// Passed by value to the gateway constructor in Connect, so a change after the first call
        /// does not reach an existing gateway.
        /// </summary>
        public int          RingBufferSize = 20;

        public int OpcDaDisconnectIdleTime
        {
            set
            {
                // Values below 10 are raised to 10; for example 5 stores 10, while 30 stores 30.
                // Negative values are raised too.
                if (value < 10)
                {
                    ServerReleaseDelay = 10;
                }
                else
                {
                    ServerReleaseDelay = value;
                }
            }
            get
            {
                return ServerReleaseDelay ;
            }
        }
        public int OpcDaWaitAfterConnect
        {
            set
            {
                // Only an upper cap applies: 5000 stores 2000, 500 stores 500, and a negative
                // value is kept unchanged.
                if (value > 2000)
                {
                    WaitAfterConnect = 2000;
                }
                else
                {
                    WaitAfterConnect = value;
                }
            }
            get
            {
                return WaitAfterConnect;
            }
        }
        public int OpcDaWaitAfterAddItems
        {
            set
            {
                // Same cap as OpcDaWaitAfterConnect: anything above 2000 becomes 2000 and lower
                // values pass through.
                if (value > 2000)
                {
                    WaitAfterAddItems = 2000;
                }
                else
                {
                    WaitAfterAddItems = value;
                }
            }
            get
            {
                return WaitAfterAddItems;
            }
        }
        public bool OpcDaReadFromDevice
        {
            set
            {
                ReadFromDevice = value;
            }
            get
            {
                return ReadFromDevice;
            }
        }

        /// <summary>
        /// Builds the backend on first use. Every operation calls this first, so no separate open
        /// step is needed. A license failure throws before anything is created, and once connected
        /// is true later calls return without touching Url.
        /// </summary>
        internal void Connect()
        {
            // Placed before the connected test, so the check runs on every operation and can throw
            // even after a successful connect.
            if (!LicenseCheck.IsValid()) throw new Exception(LicenseCheck.ErrorMessage);
            if (connected) return;

            // The scheme test is case-insensitive. Any other prefix, or none at all, goes to the
            // gateway branch, including strings that merely look like other URL schemes.
            if (Url.ToLower().StartsWith("http://") ||
                Url.ToLower().StartsWith("https://") ||
                Url.ToLower().StartsWith("net.tcp://") ||
                Url.ToLower().StartsWith("net.pipe://")) 
            {
                // The held settings are copied here because the properties could only store them
                // while no proxy existed.
                XmlDA = new Service();
                XmlDA.Url = Url;
                // Credentials are copied even when null, whereas user agent and proxy are applied
                // only when set.
                XmlDA.Credentials = _Credentials;
                if (_UserAgent != null)
                {
                    XmlDA.UserAgent = _UserAgent;
                }
                if (_Proxy != null)
                {
                    XmlDA.Proxy = _Proxy;
                }
                if (_Timeout != 0)
                {
                    XmlDA.Timeout = _Timeout;
                }
            }
            else
            {
                string ComputerProgID;
                OPC.Common.Host HostAndAccount = null;

                // Credentials given through the property seed the account; parseURL runs
                // afterwards, so user, password or domain in the query string override them.
                if (Credentials != null)
                {
                    HostAndAccount = new OPC.Common.Host();
                    // The null URI with the "Basic" type asks the credentials object for its Basic
                    // entry; when it returns null, the host object is kept with its fields unset.
                    System.Net.NetworkCredential cred =  Credentials.GetCredential(null, "Basic");
                    if (cred != null)
                    {
                        HostAndAccount.Domain   = cred.Domain;
                        HostAndAccount.UserName = cred.UserName;
                        HostAndAccount.Password = cred.Password;
                    }
                }
                parseURL(Url, out ComputerProgID, ref HostAndAccount); 
                // HostName is still null only when parseURL saw no slash and the Credentials
                // property created the host object; in that case the local computer name is used.
                // When neither credentials, a slash nor a query exist, HostAndAccount stays null
                // and is passed as null.
                if ((HostAndAccount!= null) && (HostAndAccount.HostName == null))
                {
                    HostAndAccount.HostName = OPC.Common.ComApi.GetComputerName();
                }
                OpcDA = new opcxml.daGateway(this, ComputerProgID, HostAndAccount, RingBufferSize);
            }

            connected = true;
        }
        /// <summary>
        /// Splits a non web-service URL into an optional host, a program id and optional account
        /// fields. For "hostA/Vendor.Server.1?user=u&amp;password=p" the host is "hostA", the query
        /// yields user "u" and password "p", and progID is "Vendor.Server.1". Without any slash,
        /// the whole string before '?' becomes the program id and no host name is set.
        /// </summary>
        private void parseURL(string urlName, out string progID, ref OPC.Common.Host hostInfo)
        {
            int pos = 0;
            // The slash test runs on the full string, so a slash that appears only in the query
            // part still triggers host parsing.
            int pos_h = urlName.IndexOf("/");
            if (pos_h >= 0)
            {
                // Everything up to and including the first "//" is dropped, so a scheme prefix is
                // removed before the host is read.
                int p = urlName.IndexOf("//");
                if (p >= 0)
                {
                    urlName = urlName.Remove(0, p + 2);
                }
                // pos points just past the first remaining slash and marks where the program id
                // begins. If no slash remains after the prefix removal, IndexOf gives -1, pos
                // becomes 0, and the string is rejected.
                pos = urlName.IndexOf("/") + 1;
                if (pos <= 0) throw new Exception("Invalid OPC Server ProgId Definition!");
                string host = urlName.Substring(0, pos - 1);
                // The host object is created with empty account fields when no credentials were
                // supplied, so later readers see empty strings, not nulls.
                if (hostInfo == null)
                {
                    hostInfo = new OPC.Common.Host();
                    hostInfo.UserName = "";
                    hostInfo.Password = "";
                    hostInfo.Domain = "";
                }
                hostInfo.HostName = host;
            }

            // The query part is cut off before progID is taken, so "?user=..." never becomes part
            // of the program id. pos was computed on the longer string, which is still valid
            // because the query follows the host part.
            int index = urlName.IndexOf("?");
            if (index >= 0)
            {
                string atts = urlName.Substring(index + 1);
                urlName = urlName.Substring(0, index);
                
                char[] sep = new char[1];
                sep[0] = '&';
                string[] attLoc = atts.Split(sep);
                // Any '?' forces a host object to exist, even with no slash, and it then has no
                // HostName until Connect fills in the local computer name.
                if (hostInfo == null)
                {
                    hostInfo = new OPC.Common.Host();
                    hostInfo.UserName = "";
                    hostInfo.Password = "";
                    hostInfo.Domain = "";
                }
                // Keys match case-insensitively but values keep their case. When a key repeats,
                // the last one wins, and unknown keys are ignored.
                foreach (string s in attLoc)
                {
                    if (s.ToLower().StartsWith("user="))
                    {
                        hostInfo.UserName = s.Substring(5);
                    }
                    if (s.ToLower().StartsWith("password="))
                    {
                        hostInfo.Password = s.Substring(9);
                    }
                    if (s.ToLower().StartsWith("domain="))
                    {
                        hostInfo.Domain = s.Substring(7);
                    }
                }
            }
            // With no slash, pos is 0 and the whole remaining string is the program id.
            progID = urlName.Substring(pos);
        }

        /// <summary>
        /// Releases only the backend that exists, preferring the gateway; the released reference is
        /// set to null. The connected flag is left as it was.
        /// </summary>
        public void Dispose()
        {
            if (OpcDA != null)
            {
                OpcDA.Dispose();
                OpcDA = null;
            }
            else
            {
                if (XmlDA != null)
                {
                    XmlDA.Dispose();
                    XmlDA = null;
                }
            }
        }
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://opcfoundation.org/webservices/XMLDA/1.0/GetStatus", RequestNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", ResponseNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public ReplyBase GetStatus([System.Xml.Serialization.XmlAttributeAttribute()] string LocaleID, [System.Xml.Serialization.XmlAttributeAttribute()] string ClientRequestHandle, out ServerStatus Status) {
            // Every synchronous operation follows this shape: connect on demand, then call the
            // same-named method on the gateway or the proxy with the arguments unchanged.
            Connect();
            if (OpcDA != null)
            {
                return OpcDA.GetStatus(LocaleID, ClientRequestHandle, out Status);

            }
            else
            {
                return XmlDA.GetStatus(LocaleID, ClientRequestHandle, out Status);
            }

        }
        /// <summary>
        /// On the gateway path a new wrapper object is created for each Begin call and starts the
        /// call; on the proxy path the proxy's own Begin method is used. The End method must be
        /// called on this same instance so it takes the same path.
        /// </summary>
        public System.IAsyncResult BeginGetStatus(string LocaleID, string ClientRequestHandle, System.AsyncCallback callback, object asyncState) 
        {
            Connect();
            if (OpcDA != null)
            {
                AsyncGetStatus asynchcall = new AsyncGetStatus(OpcDA);
                return asynchcall.beginGetStatus(LocaleID, ClientRequestHandle, callback, asyncState);
            }
            else
            {
                return XmlDA.BeginGetStatus(LocaleID, ClientRequestHandle, callback, asyncState);
            }
        }
        /// <summary>
        /// Connect runs here too, so an End call on a fresh object would build a backend before
        /// checking the result.
        /// </summary>
        public ReplyBase EndGetStatus(System.IAsyncResult asyncResult, out ServerStatus Status ) 
        {
            Connect();
            if (OpcDA != null)
            {
                // With the gateway, a null asyncResult produces null outputs and a null reply
                // instead of an exception; the proxy path passes null on to the proxy.
                if (asyncResult != null)
                {
                    // The gateway path expects AsyncState to be the aGetStatus object that
                    // finishes the call; any other state object makes this cast throw
                    // InvalidCastException.
                    aGetStatus a = (aGetStatus)asyncResult.AsyncState;
                    return a.EndInvoke(out Status, asyncResult);

                }
                else
                {
                    Status = null;
                    return null;
                }
            }
            else
            {
                return XmlDA.EndGetStatus(asyncResult, out Status);
            }
        }

		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://opcfoundation.org/webservices/XMLDA/1.0/Read", RequestNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", ResponseNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public ReplyBase Read(RequestOptions Options, ReadRequestItemList ItemList, out ReplyItemList RItemList, [System.Xml.Serialization.XmlElementAttribute("Errors")] out OPCError[] Errors) {
            Connect();
            if (OpcDA != null)
            {
                // Reads go through the gateway with the options as given, so ReadFromDevice and
                // the wait settings are not applied in this method.
                return OpcDA.Read(Options, ItemList, out RItemList, out Errors);

            }
            else
            {
                return XmlDA.Read(Options, ItemList, out RItemList, out Errors);
            
            }
		}
        public System.IAsyncResult BeginRead(RequestOptions Options, ReadRequestItemList ItemList, System.AsyncCallback callback, object asyncState) 
        {
            Connect();
            if (OpcDA != null)
            {
                // A fresh AsyncRead is created for each call, so several reads can be outstanding
                // at once, each finished by its own EndRead.
                AsyncRead asynchcall = new AsyncRead(OpcDA);
                return asynchcall.beginRead(Options, ItemList, callback, asyncState);
            }
            else
            {
                return XmlDA.BeginRead(Options, ItemList, callback, asyncState);
            }
		}
        public ReplyBase EndRead(System.IAsyncResult asyncResult, out ReplyItemList RItemList, out OPCError[] Errors ) 
        {
            Connect();
            if (OpcDA != null)
            {
                if (asyncResult != null)
                {
                    // As with EndGetStatus, the state must be the aRead object that started the
                    // call, otherwise the cast throws.
                    aRead a = (aRead)asyncResult.AsyncState;
                    return a.EndInvoke(out RItemList, out Errors, asyncResult);

                }
                else
                {
                    RItemList   = null;
                    Errors      = null;
                    return null;
                }
            }
            else
            {
                return XmlDA.EndRead(asyncResult, out RItemList, out Errors);
            }
        }

		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://opcfoundation.org/webservices/XMLDA/1.0/Write", RequestNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", ResponseNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public ReplyBase Write(RequestOptions Options, WriteRequestItemList ItemList, [System.Xml.Serialization.XmlAttributeAttribute()] bool ReturnValuesOnReply, out ReplyItemList RItemList, [System.Xml.Serialization.XmlElementAttribute("Errors")] out OPCError[] Errors) 
        {
            Connect();
            if (OpcDA != null)
            {
                // ReturnValuesOnReply is forwarded unchanged; whether written values come back in
                // RItemList depends on the backend.
                return OpcDA.Write(Options, ItemList, ReturnValuesOnReply, out RItemList, out Errors);
            }
            else
            {
                return XmlDA.Write(Options, ItemList, ReturnValuesOnReply, out RItemList, out Errors);
            }
        }
        public System.IAsyncResult BeginWrite(RequestOptions Options, WriteRequestItemList ItemList, bool ReturnValuesOnReply, System.AsyncCallback callback, object asyncState) 
        {
            Connect();
            if (OpcDA != null)
            {
                AsyncWrite asynchcall = new AsyncWrite(OpcDA);
                return asynchcall.beginWrite(Options, ItemList, ReturnValuesOnReply, callback, asyncState);
            }
            else
            {
                return XmlDA.BeginWrite(Options, ItemList, ReturnValuesOnReply, callback, asyncState);
            }
		}
        public ReplyBase EndWrite(System.IAsyncResult asyncResult, out ReplyItemList RItemList, out OPCError[] Errors ) 
        {
            Connect();
            if (OpcDA != null)
            {
                if (asyncResult != null)
                {
                    // AsyncState must be the aWrite object created in BeginWrite; its EndInvoke
                    // fills the reply items and errors.
                    aWrite a = (aWrite)asyncResult.AsyncState;
                    return a.EndInvoke(out RItemList, out Errors, asyncResult);

                }
                else
                {
                    RItemList   = null;
                    Errors      = null;
                    return null;
                }
            }
            else
            {
                return XmlDA.EndWrite(asyncResult, out RItemList, out Errors);
            }
        }

		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://opcfoundation.org/webservices/XMLDA/1.0/Subscribe", RequestNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", ResponseNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public ReplyBase Subscribe(RequestOptions Options, SubscribeRequestItemList ItemList, [System.Xml.Serialization.XmlAttributeAttribute()] bool ReturnValuesOnReply, [System.ComponentModel.DefaultValueAttribute(typeof(int), "0")] [System.Xml.Serialization.XmlAttributeAttribute()] int SubscriptionPingRate, out SubscribeReplyItemList RItemList, [System.Xml.Serialization.XmlElementAttribute("Errors")] out OPCError[] Errors, [System.Xml.Serialization.XmlAttributeAttribute()] out string ServerSubHandle) 
        {
            Connect();
            if (OpcDA != null)
            {
                // The server subscription handle is returned as an out value. It must be kept for
                // SubscriptionPolledRefresh and SubscriptionCancel, which go to the same backend.
                return OpcDA.Subscribe(Options, ItemList, ReturnValuesOnReply, SubscriptionPingRate, out RItemList, out Errors, out ServerSubHandle);
            }
            else
            {
                return XmlDA.Subscribe(Options, ItemList, ReturnValuesOnReply, SubscriptionPingRate, out RItemList, out Errors, out ServerSubHandle);
            }
        }
		public System.IAsyncResult BeginSubscribe(RequestOptions Options, SubscribeRequestItemList ItemList, bool ReturnValuesOnReply, int SubscriptionPingRate, System.AsyncCallback callback, object asyncState) 
        {
            Connect();
            if (OpcDA != null)
            {
                AsyncSubscribe asynchcall = new AsyncSubscribe(OpcDA);
                return asynchcall.beginSubscribe(Options, ItemList, ReturnValuesOnReply, SubscriptionPingRate, callback, asyncState);
            }
            else
            {
                return XmlDA.BeginSubscribe(Options, ItemList, ReturnValuesOnReply, SubscriptionPingRate, callback, asyncState);
            }
		}
        public ReplyBase EndSubscribe(System.IAsyncResult asyncResult, out SubscribeReplyItemList RItemList, out OPCError[] Errors, out string ServerSubHandle) {
            Connect();
            if (OpcDA != null)
            {
                if (asyncResult != null)
                {
                    // The aSubscribe object finishes the call and also yields the server handle
                    // for later polled refreshes or cancellation.
                    aSubscribe a = (aSubscribe)asyncResult.AsyncState;
                    return a.EndInvoke(out RItemList, out Errors, out ServerSubHandle, asyncResult);

                }
                else
                {
                    // All four outputs must be assigned before returning, so the null asyncResult
                    // case clears the handle as well.
                    ServerSubHandle = null;
                    RItemList = null;
                    Errors = null;
                    return null;
                }
            }
            else
            {
                return XmlDA.EndSubscribe(asyncResult, out RItemList, out Errors, out ServerSubHandle);
            }
        }

		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://opcfoundation.org/webservices/XMLDA/1.0/SubscriptionPolledRefresh", RequestNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", ResponseNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public ReplyBase SubscriptionPolledRefresh(RequestOptions Options, [System.Xml.Serialization.XmlElementAttribute("ServerSubHandles")] string[] ServerSubHandles, [System.Xml.Serialization.XmlAttributeAttribute()] System.DateTime HoldTime, [System.Xml.Serialization.XmlAttributeAttribute()] [System.Xml.Serialization.XmlIgnoreAttribute()] bool HoldTimeSpecified, [System.ComponentModel.DefaultValueAttribute(typeof(int), "0")] [System.Xml.Serialization.XmlAttributeAttribute()] int WaitTime, [System.ComponentModel.DefaultValueAttribute(typeof(bool), "false")] [System.Xml.Serialization.XmlAttributeAttribute()] bool ReturnAllItems, [System.Xml.Serialization.XmlElementAttribute("InvalidServerSubHandles")] out string[] InvalidServerSubHandles, [System.Xml.Serialization.XmlElementAttribute("RItemList")] out SubscribePolledRefreshReplyItemList[] RItemList, [System.Xml.Serialization.XmlElementAttribute("Errors")] out OPCError[] Errors, [System.Xml.Serialization.XmlAttributeAttribute()] [System.ComponentModel.DefaultValueAttribute(false)] out bool DataBufferOverflow) {
            Connect();
            if (OpcDA != null)
            {
                // HoldTime is only meaningful when HoldTimeSpecified is true; both are passed on
                // together so the backend can tell an unset time from a real one.
                return OpcDA.SubscriptionPolledRefresh(Options, ServerSubHandles, HoldTime, HoldTimeSpecified, WaitTime, ReturnAllItems, out InvalidServerSubHandles, out RItemList, out Errors, out DataBufferOverflow);
            }
            else
            {
                return XmlDA.SubscriptionPolledRefresh(Options, ServerSubHandles, HoldTime, HoldTimeSpecified, WaitTime, ReturnAllItems, out InvalidServerSubHandles, out RItemList, out Errors, out DataBufferOverflow);
            }
        }
        public System.IAsyncResult BeginSubscriptionPolledRefresh(RequestOptions Options, string[] ServerSubHandles, System.DateTime HoldTime, bool HoldTimeSpecified, int WaitTime, bool ReturnAllItems, System.AsyncCallback callback, object asyncState) 
        {
            Connect();
            if (OpcDA != null)
            {
                // The wrapper's begin method is named beginPoll, unlike the other wrappers, but it
                // takes the same arguments as the synchronous call.
                AsyncSubscriptionPolledRefresh asynchcall = new AsyncSubscriptionPolledRefresh(OpcDA);
                return asynchcall.beginPoll(Options, ServerSubHandles, HoldTime, HoldTimeSpecified, WaitTime, ReturnAllItems, callback, asyncState);
            }
            else
            {
                return XmlDA.BeginSubscriptionPolledRefresh(Options, ServerSubHandles, HoldTime, HoldTimeSpecified, WaitTime, ReturnAllItems, callback, asyncState);
            }
		}
        public ReplyBase EndSubscriptionPolledRefresh(System.IAsyncResult asyncResult, out string[] InvalidServerSubHandles, out SubscribePolledRefreshReplyItemList[] RItemList, out OPCError[] Errors, out bool DataBufferOverflow) 
        {
            Connect();
            if (OpcDA != null)
            {
                if (asyncResult != null)
                {
                    aSubscriptionPolledRefresh a = (aSubscriptionPolledRefresh)asyncResult.AsyncState;
                    return a.EndInvoke(out InvalidServerSubHandles, out RItemList, out Errors, out DataBufferOverflow, asyncResult);

                }
                else
                {
                    InvalidServerSubHandles = null;
                    RItemList               = null;
                    Errors                  = null;
                    // A bool out cannot be null, so false stands for "no overflow reported" when
                    // there is no result to finish.
                    DataBufferOverflow      = false;
                    return null;
                }
            }
            else
            {
                return XmlDA.EndSubscriptionPolledRefresh(asyncResult, out InvalidServerSubHandles, out RItemList, out Errors, out DataBufferOverflow);
            }
        }

        public void SubscriptionCancel([System.Xml.Serialization.XmlAttributeAttribute()] string ServerSubHandle, [System.Xml.Serialization.XmlAttributeAttribute()] ref string ClientRequestHandle) 
        {
            Connect();
            if (OpcDA != null)
            {
                // ClientRequestHandle is passed by reference, so the backend can replace the
                // caller's value.
                OpcDA.SubscriptionCancel(ServerSubHandle, ref ClientRequestHandle);

            }
            else
            {
                XmlDA.SubscriptionCancel(ServerSubHandle, ref ClientRequestHandle);
        
            }
		}
        public System.IAsyncResult BeginSubscriptionCancel(string ServerSubHandle, string ClientRequestHandle, System.AsyncCallback callback, object asyncState) 
        {
            Connect();
            if (OpcDA != null)
            {
                AsyncSubscriptionCancel asynchcall = new AsyncSubscriptionCancel(OpcDA);
                // The ref goes to this method's own parameter, so a change made by the wrapper is
                // not seen by the caller; the value comes back only through EndSubscriptionCancel.
                return asynchcall.beginSubscriptionCancel(ServerSubHandle, ref ClientRequestHandle, callback, asyncState);
            }
            else
            {
                return XmlDA.BeginSubscriptionCancel(ServerSubHandle, ClientRequestHandle, callback, asyncState);
            }
		}
        public void EndSubscriptionCancel(System.IAsyncResult asyncResult, out string ClientRequestHandle ) 
        {
            Connect();

            if (OpcDA != null)
            {
                // Needed because EndInvoke takes the handle by ref, which requires an assigned
                // value; it also makes the output null when asyncResult is null.
                ClientRequestHandle = null;

                if (asyncResult != null)
                {
                    aSubscriptionCancel a = (aSubscriptionCancel)asyncResult.AsyncState;
                    // The wrapper returns no reply object, matching the void synchronous
                    // SubscriptionCancel.
                    a.EndInvoke(ref ClientRequestHandle, asyncResult);
                }
            }
            else
            {
                XmlDA.EndSubscriptionCancel(asyncResult, out ClientRequestHandle);
            }
        }
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://opcfoundation.org/webservices/XMLDA/1.0/Browse", RequestNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", ResponseNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public ReplyBase Browse([System.Xml.Serialization.XmlElementAttribute("PropertyNames")] System.Xml.XmlQualifiedName[] PropertyNames, [System.Xml.Serialization.XmlAttributeAttribute()] string LocaleID, [System.Xml.Serialization.XmlAttributeAttribute()] string ClientRequestHandle, [System.Xml.Serialization.XmlAttributeAttribute()] string ItemPath, [System.Xml.Serialization.XmlAttributeAttribute()] string ItemName, [System.Xml.Serialization.XmlAttributeAttribute()] ref string ContinuationPoint, [System.ComponentModel.DefaultValueAttribute(typeof(int), "0")] [System.Xml.Serialization.XmlAttributeAttribute()] int MaxElementsReturned, [System.ComponentModel.DefaultValueAttribute(browseFilter.all)] [System.Xml.Serialization.XmlAttributeAttribute()] browseFilter BrowseFilter, [System.Xml.Serialization.XmlAttributeAttribute()] string ElementNameFilter, [System.Xml.Serialization.XmlAttributeAttribute()] string VendorFilter, [System.ComponentModel.DefaultValueAttribute(false)] [System.Xml.Serialization.XmlAttributeAttribute()] bool ReturnAllProperties, [System.ComponentModel.DefaultValueAttribute(false)] [System.Xml.Serialization.XmlAttributeAttribute()] bool ReturnPropertyValues, [System.ComponentModel.DefaultValueAttribute(false)] [System.Xml.Serialization.XmlAttributeAttribute()] bool ReturnErrorText, [System.Xml.Serialization.XmlElementAttribute("Elements")] out BrowseElement[] Elements, [System.Xml.Serialization.XmlElementAttribute("Errors")] out OPCError[] Errors, [System.Xml.Serialization.XmlAttributeAttribute()] [System.ComponentModel.DefaultValueAttribute(false)] out bool MoreElements) 
        {
            Connect();
            if (OpcDA != null)
            {
                // ContinuationPoint is in and out: a value returned with MoreElements true is what
                // a following Browse call passes back to continue the listing.
                return OpcDA.Browse(PropertyNames, LocaleID, ClientRequestHandle, ItemPath, ItemName, ref ContinuationPoint, MaxElementsReturned, BrowseFilter, ElementNameFilter, VendorFilter, ReturnAllProperties, ReturnPropertyValues, ReturnErrorText, out Elements, out Errors, out MoreElements);
            }
            else
            {
                return XmlDA.Browse(PropertyNames, LocaleID, ClientRequestHandle, ItemPath, ItemName, ref ContinuationPoint, MaxElementsReturned, BrowseFilter, ElementNameFilter, VendorFilter, ReturnAllProperties, ReturnPropertyValues, ReturnErrorText, out Elements, out Errors, out MoreElements);
            }
        }
        public System.IAsyncResult BeginBrowse(System.Xml.XmlQualifiedName[] PropertyNames, string LocaleID, string ClientRequestHandle, string ItemPath, string ItemName, string ContinuationPoint, int MaxElementsReturned, browseFilter BrowseFilter, string ElementNameFilter, string VendorFilter, bool ReturnAllProperties, bool ReturnPropertyValues, bool ReturnErrorText, System.AsyncCallback callback, object asyncState) 
        {
            Connect();
            if (OpcDA != null)
            {
                AsyncBrowse asynchcall = new AsyncBrowse(OpcDA);
                // As in BeginSubscriptionCancel, ContinuationPoint is a by-value parameter here,
                // so any update is delivered only by EndBrowse.
                return asynchcall.beginBrowse(PropertyNames, LocaleID, ClientRequestHandle, ItemPath, ItemName, ref ContinuationPoint, MaxElementsReturned, BrowseFilter, ElementNameFilter, VendorFilter, ReturnAllProperties, ReturnPropertyValues, ReturnErrorText, callback, asyncState);
            }
            else
            {
                return XmlDA.BeginBrowse(PropertyNames, LocaleID, ClientRequestHandle, ItemPath, ItemName, ContinuationPoint, MaxElementsReturned, BrowseFilter, ElementNameFilter, VendorFilter, ReturnAllProperties, ReturnPropertyValues, ReturnErrorText, callback, asyncState);
            }
        }
        public ReplyBase EndBrowse(System.IAsyncResult asyncResult, out string ContinuationPoint, out BrowseElement[] Elements, out OPCError[] Errors, out bool MoreElements) 
        {
            Connect();
            if (OpcDA != null)
            {
                // Pre-assigned for the ref argument of EndInvoke, and left null when asyncResult
                // is null.
                ContinuationPoint = null;

                if (asyncResult != null)
                {
                    aBrowse a = (aBrowse)asyncResult.AsyncState;
                    // AsyncState must be the aBrowse object started in BeginBrowse, or the cast
                    // throws InvalidCastException.
                    return a.EndInvoke(ref ContinuationPoint, out Elements, out Errors, out MoreElements, asyncResult);

                }
                else
                {
                    Elements            = null;
                    Errors              = null;
                    MoreElements        = false;
                    return null;
                }
            }
            else
            {
                return XmlDA.EndBrowse(asyncResult, out ContinuationPoint, out Elements, out Errors, out MoreElements);
            }
        }

		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://opcfoundation.org/webservices/XMLDA/1.0/GetProperties", RequestNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", ResponseNamespace="http://opcfoundation.org/webservices/XMLDA/1.0/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public ReplyBase GetProperties([System.Xml.Serialization.XmlElementAttribute("ItemIDs")] ItemIdentifier[] ItemIDs, [System.Xml.Serialization.XmlElementAttribute("PropertyNames")] System.Xml.XmlQualifiedName[] PropertyNames, [System.Xml.Serialization.XmlAttributeAttribute()] string LocaleID, [System.Xml.Serialization.XmlAttributeAttribute()] string ClientRequestHandle, [System.Xml.Serialization.XmlAttributeAttribute()] string ItemPath, [System.ComponentModel.DefaultValueAttribute(false)] [System.Xml.Serialization.XmlAttributeAttribute()] bool ReturnAllProperties, [System.ComponentModel.DefaultValueAttribute(false)] [System.Xml.Serialization.XmlAttributeAttribute()] bool ReturnPropertyValues, [System.ComponentModel.DefaultValueAttribute(false)] [System.Xml.Serialization.XmlAttributeAttribute()] bool ReturnErrorText, [System.Xml.Serialization.XmlElementAttribute("PropertyLists")] out PropertyReplyList[] PropertyLists, [System.Xml.Serialization.XmlElementAttribute("Errors")] out OPCError[] Errors) 
        {
            Connect();
            if (OpcDA != null)
            {
                // ReturnAllProperties, ReturnPropertyValues and ReturnErrorText pass straight
                // through; whether PropertyNames is still used when ReturnAllProperties is true is
                // up to the backend.
                return OpcDA.GetProperties(ItemIDs, PropertyNames, LocaleID, ClientRequestHandle, ItemPath, ReturnAllProperties, ReturnPropertyValues, ReturnErrorText, out PropertyLists, out Errors);
            }
            else
            {
                return XmlDA.GetProperties(ItemIDs, PropertyNames, LocaleID, ClientRequestHandle, ItemPath, ReturnAllProperties, ReturnPropertyValues, ReturnErrorText, out PropertyLists, out Errors);
            }
        }
		public System.IAsyncResult BeginGetProperties(ItemIdentifier[] ItemIDs, System.Xml.XmlQualifiedName[] PropertyNames, string LocaleID, string ClientRequestHandle, string ItemPath, bool ReturnAllProperties, bool ReturnPropertyValues, bool ReturnErrorText, System.AsyncCallback callback, object asyncState) 
        {
            Connect();
            if (OpcDA != null)
            {
                // One AsyncGetProperties per call, finished by the matching EndGetProperties on
                // this object.
                AsyncGetProperties asynchcall = new AsyncGetProperties(OpcDA);
                return asynchcall.beginGetProperties(ItemIDs, PropertyNames, LocaleID, ClientRequestHandle, ItemPath, ReturnAllProperties, ReturnPropertyValues, ReturnErrorText, callback, asyncState);
            }
            else
            {
                return XmlDA.BeginGetProperties(ItemIDs, PropertyNames, LocaleID, ClientRequestHandle, ItemPath, ReturnAllProperties, ReturnPropertyValues, ReturnErrorText, callback, asyncState);
            }
		}
        public ReplyBase EndGetProperties(System.IAsyncResult asyncResult, out PropertyReplyList[] PropertyLists, out OPCError[] Errors ) 
        {
            Connect();
            if (OpcDA != null)
            {
                if (asyncResult != null)
                {
                    // The cast requires the state object created by BeginGetProperties; a null
                    // asyncResult skips it and returns nulls instead.
                    aGetProperties a = (aGetProperties)asyncResult.AsyncState;
                    return a.EndInvoke(out PropertyLists, out Errors, asyncResult);

                }
                else
                {
                    PropertyLists = null;
                    Errors = null;
                    return null; 
                }
            }
            else
            {
                return XmlDA.EndGetProperties(asyncResult, out PropertyLists, out Errors);
            }
        }
	}
}
