/*
 * Routes ASP.NET-style data binds to one of two binding engines: a classic DA gateway or an XML-DA
 * service. The constructor picks the engine from the server object's exact runtime type, and
 * Subscribe, Cancel, Refresh and the value getters repeat that same type test to choose a branch.
 * Subscribe adds each bind to a mutex-guarded DBSubscriptions collection and links it to the
 * engine's subscription; Cancel removes binds and, once none remain, sets the collection to null
 * here and in the parent XmlServer. Each DataBindSubscription keeps the link its engine created,
 * so its Read and Write reach the server without going through DataBind. The constructor must run
 * before any other call, and an optional owner form is reached by reflection so callbacks can be
 * marshalled onto its thread.
 */
using System;
using System.Threading;
using System.Collections;
using OpcClient = OPCDA.NET;
using XmlDA = xmldanet.xmlda;
using OPC;

namespace xmldanet
{
	internal class DataBind
	{        
        /// <summary>
        /// Holds every non-null bind passed to Subscribe, including binds whose engine subscribe
        /// failed; it becomes null after a cancel-all or once the last bind is cancelled.
        /// </summary>
        internal DBSubscriptions Subscriptions;
		internal XmlServer Parent;
        /// <summary>
        /// Passed to the gateway's CreateDataBind and used as the target of the reflected
        /// InvokeRequired and BeginInvoke calls.
        /// </summary>
        internal object    OwnerForm;
		/// <summary>
		/// Update rate given to the engine only at construction; changing it later has no effect on
		/// an existing engine.
		/// </summary>
		private int  Rate;
		/// <summary>
		/// Compared by exact type, so an instance of a class derived from daGateway takes the
		/// XML-DA branches and is cast to Service.
		/// </summary>
		private object     Server;

		private OpcClient.OpcDataBind OpcDB;
        private XmlDaDataBind XmlDB;

		/// <summary>
		/// Both reflection members stay null when no form is given or the form lacks a matching
		/// member; OwnerFormBeginInvoke then returns false.
		/// </summary>
		System.Reflection.PropertyInfo ownerFormInvokeRequired;
		System.Reflection.MethodInfo ownerFormInvoke;

        public DataBind(XmlServer parent, object form, int rate, object server)
		{
			Parent = parent;
            Server = server;
			// Scan methods
            OwnerForm = form;
            if (form != null)
            {
                System.Type formType = form.GetType();
                // The form is reached through reflection so any object with InvokeRequired and
                // BeginInvoke(Delegate, object[]) works, Windows Forms or not.
                ownerFormInvokeRequired = formType.GetProperty("InvokeRequired");
                // GetMethods lists only public methods; overloads of BeginInvoke with any
                // parameter count other than two, or other parameter types, are skipped.
                System.Reflection.MethodInfo[] methods = formType.GetMethods();
                foreach (System.Reflection.MethodInfo met in methods)
                {
                    if (met.Name == "BeginInvoke")
                    {
                        System.Reflection.ParameterInfo[] parameters = met.GetParameters();
                        if (parameters.Length == 2)
                        {
                            if (parameters[0].ParameterType == typeof(Delegate) &&
                                parameters[1].ParameterType == typeof(object[]))
                            {
                                ownerFormInvoke = met;
                                break;
                            }
                        }
                    }
                }
            }
			Rate = rate;            
            Subscriptions = new DBSubscriptions();
            
			// Server is either a gateway to a classic DA server or an XML-DA service; exactly one
			// of OpcDB and XmlDB is set, and the other stays null.
			if(Server.GetType() == typeof(opcxml.daGateway))
            {
				opcxml.daGateway da = (opcxml.daGateway)Server;
                da.ConnectwithAutoRelease();
                OpcDB = da.CreateDataBind(this, OwnerForm, Rate);
            }
            else           
            {     
                XmlDB = new XmlDaDataBind(this, (XmlDA.Service)Server, Rate);
            }
		}
		/// <summary>
		/// Returns true only when the callback was queued on the form's thread; false means it was
		/// not marshalled, either because the reflected members are missing or because
		/// InvokeRequired is false.
		/// </summary>
		internal bool OwnerFormBeginInvoke(Delegate method, object[] args)
		{
			if (ownerFormInvokeRequired == null || ownerFormInvoke == null)
				return false;
			if ((bool)ownerFormInvokeRequired.GetValue (OwnerForm, null))
			{
				// Marshals the callback to the form's thread. args is wrapped once more because
				// the reflected call takes the parameter array as one argument.
				ownerFormInvoke.Invoke (OwnerForm, new object[] { method, new object[] { args } });
				return true;
			}
			return false;
		}
        /// <summary>
        /// Goes to whichever engine the constructor created; on the XML-DA path XmlDB is
        /// dereferenced without a null check.
        /// </summary>
        internal void InstallErrorCallbackHandler(DataBindCallbackErrorEventHandler EEHnd) 
		{
            if (OpcDB != null)
                OpcDB.UserCallbackErrorHandler = EEHnd;
			else
				XmlDB.UserCallbackErrorHandler = EEHnd;
        }


        /// <summary>
        /// Only reads the named list from the file; nothing is subscribed here. binds receives the
        /// list's own dataBinds array, so changing its elements also changes the list.
        /// </summary>
        internal void LoadXmlFile(string fileName, string listName, out DataBindSubscription [] binds) 
        {                 
            ListBuilder lb = new ListBuilder();
            lb.Load(fileName);
			DataBindList lst = lb.GetDataBindList (listName);
			if (lst == null)
				throw new Exception ("The list '" + listName + "' not found in the file '" + fileName + "'.");
			binds = lst.dataBinds;
		}

        /// <summary>
        /// Null entries in links are skipped. Every other bind is added to Subscriptions before the
        /// engine subscribe is attempted, so a failed bind stays in the collection and only its
        /// ResultID records the failure.
        /// </summary>
        public int Subscribe 
            (DataBindSubscription [] links, string localeID, out XmlDA.OPCError[] Errors)
        {
            // Error list starts with spare room for AddErrorID and is trimmed by ResizeErrorList;
            // the return value is always 0, so callers must inspect Errors.
            Errors = new XmlDA.OPCError [10];
            if (Server.GetType() == typeof(opcxml.daGateway))
            {
				opcxml.daGateway da = (opcxml.daGateway)Server;
                foreach (DataBindSubscription bind in links)
                {
                    if (bind == null) continue;
                    this.Subscriptions.Add (bind);
					// The format is copied field by field into a new DataBindFormat. name and
					// requestTypeName are not copied, and a bind with no Format passes null.
					DataBindFormat format = null;
					if (bind.Format != null)
					{
						format = new DataBindFormat (bind.Format.format);
						format.add = bind.Format.add;
						format.multiply = bind.Format.multiply;
						format.requestType = bind.Format.requestType;
						format.showNonGoodQuality = bind.Format.showNonGoodQuality;
						format.showNoValueOnBadQuality = bind.Format.showNoValueOnBadQuality;
					}
                    try
                    {
						bind.OpcSubscr = OpcDB.Subscribe (bind, bind.ItemID, bind.Object, bind.PropertyName, bind.ElementIndex, format);
						// Marks the gateway as having live binds once any subscription exists.
						if (this.Subscriptions.Count > 0)
							da.hasActiveDataBind = true;
                    }
                    catch (OPC.OPCException err) 
                    {
                        // The exception's HRESULT becomes the bind's ResultID; Errors is passed by
                        // reference so the error list can grow past its first ten slots.
                        bind.ResultID = opcxml.OpcErrorCode.AddErrorID (err.hResult, ref Errors, localeID);
                    }
                }
            }
            else
            {   // XML DA way
				// The server subscription is updated once after the loop, and only if some bind
				// was added.
				int defSubsccrSize = this.Subscriptions.Count;
                // Only OPCException is caught on the gateway path, whereas here any exception is
                // caught, so one failing bind does not stop the loop.
                foreach (DataBindSubscription bind in links)
                {
                    if (bind == null) continue;
                    this.Subscriptions.Add (bind);
                    {                        
                        try
                        {
							bind.XmlSubscr = XmlDB.Subscribe (bind);
                        }
                        catch (Exception) 
                        {
                            // Any XML-DA subscribe failure is reported under one generic error
                            // code, not the exception's own.
                            bind.ResultID = opcxml.OpcErrorCode.AddErrorID (opcxml.OpcErrorCode.E_FAIL, ref Errors, localeID);
                        }
                    }
                }                
                // Example: 3 binds before the call and 2 added gives 5, which differs from 3, so
                // the server subscription is updated once for both binds.
                if (defSubsccrSize != this.Subscriptions.Count)
                    XmlDB.UpdateServerSubscription();
            }
            // Trims the spare slots so callers get only the entries that were filled.
            opcxml.OpcErrorCode.ResizeErrorList (ref Errors);
            return 0;
        }

		/// <summary>
		/// On the gateway path the refresh reads from the device, not the cache; it does nothing if
		/// no engine exists.
		/// </summary>
		public void Refresh ()
		{
			if (Server.GetType() == typeof(opcxml.daGateway))
			{
				if (OpcDB != null)
					OpcDB.Refresh (OPCDA.OPCDATASOURCE.OPC_DS_DEVICE);
			}
			else
				if (XmlDB != null)
					XmlDB.Refresh ();
		}

        /// <summary>
        /// A null links array cancels every bind; otherwise only the listed binds are cancelled and
        /// each failure is reported through the bind's ResultID and Errors.
        /// </summary>
        public void Cancel(DataBindSubscription[] links, string localeID, out XmlDA.OPCError[] Errors)
        {
            if (Server.GetType() == typeof(opcxml.daGateway))
            {
                if (OpcDB == null) 
                {
                    // A single slot is enough here, because AddErrorID takes Errors by reference
                    // when per-bind errors are added.
                    Errors = new XmlDA.OPCError[1];
                    // Without a binding engine every requested bind gets the same no-subscription
                    // error.
                    if (links == null)                    
                        Errors[0] = opcxml.OpcErrorCode.GetOPCError("E_NO_SUBSCRIPTION", localeID);
                    else
                        foreach (DataBindSubscription bind in links)
                            bind.ResultID = opcxml.OpcErrorCode.AddErrorID("E_NO_SUBSCRIPTION", ref Errors, localeID);
					return;
                }
				opcxml.daGateway da = (opcxml.daGateway)Server;
				// Cancel-all removes each engine subscription first, then empties the collection;
				// a bind that never got an OpcSubscr is skipped.
				if (links == null)
                {                
                    // Remove all data binds
                    foreach (DataBindSubscription bind in this.Subscriptions)
						if (bind.OpcSubscr != null)
							bind.OpcSubscr.Remove ();
                    this.Subscriptions.Clear();
                    // Cancelling everything drops the collection here and in the parent, so this
                    // DataBind cannot take new subscriptions afterwards.
                    this.Subscriptions = null;
                    Parent.DBSubscriptions = null; 
					da.hasActiveDataBind = false;
                    // A null Errors array signals that cancel-all ran without per-bind errors.
                    Errors = null;
                    return;
                }
                
                Errors = new XmlDA.OPCError [10];
                foreach (DataBindSubscription bind in links)
                {
					// The engine subscription is found by object, property name and element index
					// rather than through bind.OpcSubscr; a bind with no match is dropped from the
					// collection without an error.
					OpcClient.Subscription subscr = OpcDB.subscriptions.FindObject (bind.Object, bind.PropertyName, bind.ElementIndex);
                    if (subscr != null)
                    {
                        // A nonzero return from Remove is treated as a failure code and recorded
                        // for that bind.
                        int Ret = subscr.Remove ();
                        if (Ret != 0)
                            bind.ResultID = opcxml.OpcErrorCode.AddErrorID (Ret, ref Errors, localeID);
                    }
                    // Binds are removed from the collection even if server removal failed; the
                    // failure is only recorded in ResultID.
                    this.Subscriptions.Remove(bind);
                }
                opcxml.OpcErrorCode.ResizeErrorList(ref Errors);
                // The last cancelled bind releases the collection exactly as a cancel-all does.
                if (this.Subscriptions.Count == 0)
                {
					da.hasActiveDataBind = false;
					this.Subscriptions = null;
					Parent.DBSubscriptions = null; 					
                }
            }
            else
            {   // XML DA way
                if (XmlDB == null)
                {
                    Errors = new XmlDA.OPCError[1];
                    if (links == null)                    
                        Errors[0] = opcxml.OpcErrorCode.GetOPCError("E_NO_SUBSCRIPTION", localeID);
                    else
                        foreach (DataBindSubscription bind in links)
                            bind.ResultID = opcxml.OpcErrorCode.AddErrorID("E_NO_SUBSCRIPTION", ref Errors, localeID);
                    return;
                }

				// Example: cancelling 2 of 5 binds leaves 3, which differs from 5, so the server
				// subscription is updated once after the loop.
				int defSubsccrSize = this.Subscriptions.Count;
                if (links == null)
                {                
                    // Remove the whole subscription
                    foreach (DataBindSubscription bind in this.Subscriptions)
                        if (bind.XmlSubscr != null)
                            bind.XmlSubscr.Remove();                        
                    this.Subscriptions.Clear();
                    // The server subscription is updated only when the cancel actually removed
                    // binds.
                    if (defSubsccrSize != this.Subscriptions.Count)
                        XmlDB.UpdateServerSubscription();
                    this.Subscriptions = null;
                    Parent.DBSubscriptions = null; 
                    Errors = null;
                    return;
                }
                Errors = new XmlDA.OPCError [10];
                foreach (DataBindSubscription bind in links)
                {
                    // Unlike the gateway path, the XML-DA path uses the link stored on the bind
                    // itself.
                    Subscription subscr = bind.XmlSubscr;
                    if (subscr != null)
                    {
                        int Ret = subscr.Remove ();
                        if (Ret != 0)
                            bind.ResultID = opcxml.OpcErrorCode.AddErrorID (Ret, ref Errors, localeID);
                    }
                    this.Subscriptions.Remove(bind);
                }
                opcxml.OpcErrorCode.ResizeErrorList(ref Errors);
                if (defSubsccrSize != this.Subscriptions.Count)
                    XmlDB.UpdateServerSubscription();
                if (this.Subscriptions.Count == 0)
                {
                    this.Subscriptions = null;
                    Parent.DBSubscriptions = null; 
                }                
            }
        }

		/// <summary>
		/// Returns null when the selected engine does not exist. Otherwise it stamps the call time,
		/// on the parent's gateway object or on XmlDB, before reading the bound value by ID.
		/// </summary>
		public object GetValue (string bindID)
		{
			if (Server.GetType() == typeof(opcxml.daGateway))
			{
				if (OpcDB == null)
					return null;
				// Each value fetch records the time of the latest page access on whichever engine
				// is in use.
				Parent.OpcDA.lastASPDataBindCall = DateTime.Now;
				return OpcDB.GetValue (bindID);
			}
			else
			{   // XML DA way
				if (XmlDB == null)
					return null;
				XmlDB.lastASPDataBindCall = DateTime.Now;
				return XmlDB.GetValue (bindID);
			}
		}

		/// <summary>
		/// Uses the same dispatch and time stamping as GetValue but returns the engine's string
		/// form of the value.
		/// </summary>
		public string GetItemValue (string bindID)
		{
			if (Server.GetType() == typeof(opcxml.daGateway))
			{
				if (OpcDB == null)
					return null;
				Parent.OpcDA.lastASPDataBindCall = DateTime.Now;
				return OpcDB.GetItemValue (bindID);
			}
			else
			{   // XML DA way
				if (XmlDB == null)
					return null;
				XmlDB.lastASPDataBindCall = DateTime.Now;
				return XmlDB.GetItemValue (bindID);
			}
		}

		public string[] GetItemArrayValue (string bindID)
		{
			if (Server.GetType() == typeof(opcxml.daGateway))
			{
				if (OpcDB == null)
					return null;
				Parent.OpcDA.lastASPDataBindCall = DateTime.Now;
				return OpcDB.GetItemArrayValue (bindID);
			}
			else
			{   // XML DA way
				if (XmlDB == null)
					return null;
				XmlDB.lastASPDataBindCall = DateTime.Now;
				return XmlDB.GetItemArrayValue (bindID);
			}
		}
	}
	/// <summary>
	/// Implements DA ASP.NET databind collection of subscriptions.
	/// </summary>
	internal class DBSubscriptions : System.Collections.CollectionBase
	{
		/// <summary>
		/// A System.Threading.Mutex belongs to the thread that acquired it, so each WaitOne must be
		/// paired with a ReleaseMutex on that same thread.
		/// </summary>
		private System.Threading.Mutex mtx;

		internal DBSubscriptions () 
		{
			this.mtx = new System.Threading.Mutex ();
		}
		/// <summary>
		/// Lock and Unlock are internal so a caller can hold the lock across several calls; the
		/// mutex can be re-entered by the thread that owns it, so Add inside a held Lock does not
		/// block.
		/// </summary>
		internal void Lock ()
		{
			mtx.WaitOne ();
		}
		internal void Unlock ()
		{
			mtx.ReleaseMutex ();
		}
		/// <summary>
		/// Thread safety
		/// </summary>
		/// <param name="subscr"></param>
		internal void Add (DataBindSubscription subscr)
		{
			this.Lock ();
			this.List.Add (subscr);
			this.Unlock ();
		}

		internal void Remove (DataBindSubscription subscr)
		{
			this.Lock ();
			this.List.Remove (subscr);
			this.Unlock ();
		}
		internal void Clear ()
		{
			this.Lock ();
			this.List.Clear ();
			this.Unlock ();
		}
        internal DataBindSubscription Item (int Index)
		{
			this.Lock ();
			DataBindSubscription subscr = (DataBindSubscription)this.List[Index];
			this.Unlock ();
			return subscr;
		}

	}

    /// <summary>
    /// Public fields are the XML-serialized form of a bind: Format is excluded and FormatName is
    /// written instead. The internal engine links are not serialized.
    /// </summary>
    public class DataBindSubscription
	{
		public 	string				        name;
		public	string				        ItemID;
		public	string				        ItemPath;
		public	Object				        Object;
		public	string				        PropertyName;
		public	int					        ElementIndex;
		[System.Xml.Serialization.XmlIgnore]
		public  DataBindFormat		        Format;		
		public	string				        FormatName;		
        /// <summary>
        /// Set by Subscribe or Cancel when the engine reports an error for this bind.
        /// </summary>
        public  System.Xml.XmlQualifiedName ResultID;

		/// <summary>
		/// At most one of the two links is set, depending on which engine subscribed the bind; both
		/// are null before Subscribe.
		/// </summary>
		internal	OPCDA.NET.Subscription	            OpcSubscr;
		internal	Subscription			XmlSubscr;

        public DataBindSubscription()
        {
        }

        public DataBindSubscription(string itemID, object bindObject)
        {
            ItemID = itemID;
            Object = bindObject;
        }

        /// <summary>
        /// Requires a subscribed bind, because the XML-DA branch calls XmlSubscr without a null
        /// check; on the gateway branch a return of 0 maps to a null error.
        /// </summary>
        public XmlDA.OPCError Write(object newValue)
        {
            if (OpcSubscr != null)
            {
                int ret = OpcSubscr.Write (newValue);
                if (ret == 0)
                    return null;
                return opcxml.OpcErrorCode.GetOPCError (ret, null);
            }
            else 
                return XmlSubscr.Write (newValue);
        }
        /// <summary>
        /// Reads a data element (subscription element).
        /// </summary>
        public XmlDA.ItemValue Read(int maxAge)
        {
			int Ret;
            // Example: with a group UpdateRate of 1000, maxAge 500 reads from the device, while
            // maxAge 1000 or more reads from the cache.
            if (OpcSubscr != null)
            {
				OpcClient.OPCItemState itemState;
				OPCDA.OPCDATASOURCE source;
				// A maxAge shorter than the group's update rate cannot be met by the cache, so the
				// value is read from the device.
				if (maxAge < OpcSubscr.parent.UpdateRate)
					source = OPCDA.OPCDATASOURCE.OPC_DS_DEVICE;
				else
					source = OPCDA.OPCDATASOURCE.OPC_DS_CACHE;
				// Ret is an HRESULT for the whole read; itemState.Error carries a separate
				// item-level code.
				Ret = OpcSubscr.Read (source, out itemState);
                XmlDA.ItemValue ItemValue = new XmlDA.ItemValue();
                ItemValue.ItemName = OpcSubscr.ItemName;
                // On failure only ItemName and ResultID are set; Value, Quality and Timestamp are
                // left empty.
                if (HRESULTS.Failed(Ret))
                {

                    ItemValue.ResultID = opcxml.OpcErrorCode.GetErrorID(Ret);
                }
                else
                {
                    ItemValue.Value = itemState.DataValue;
                    ItemValue.Quality = new XmlDA.OPCQuality();
                    // An item-level error sets ResultID but still returns the value, quality and
                    // timestamp.
                    if (itemState.Error != 0)
                        ItemValue.ResultID = opcxml.OpcErrorCode.GetErrorID(itemState.Error);
                    ItemValue.Quality = new XmlDA.OPCQuality();
                    ItemValue.Quality.QualityField = 
						opcxml.OpcQualityConv.CvtQualityStatus (itemState.Quality);
					// The timestamp is a Windows file time and becomes local time.
					ItemValue.Timestamp = DateTime.FromFileTime (itemState.TimeStamp);
					ItemValue.TimestampSpecified = true;
				}
                return ItemValue;
			}
            else
            {
                XmlDA.ItemValue ItemValue;
				XmlSubscr.Read (maxAge, out ItemValue);
                return ItemValue;
            }
        }
	}

	public class DataBindInfo 
	{
		public DataBindSubscription Item;
		public object   Value;
        public XmlDA.OPCQuality Quality;
		public DateTime	Timestamp;
		public XmlDA.OPCError	Error;
	}

    /// <summary>
    /// requestType is excluded from XML serialization; requestTypeName is the serialized field.
    /// </summary>
    public class DataBindFormat
    {
        public string name;
        [System.Xml.Serialization.XmlIgnore]
        public Type             requestType;
		public System.Xml.XmlQualifiedName requestTypeName;
		public string           format;
        public double           add;
        public double           multiply;
		public bool				showNonGoodQuality;
		public bool				showNoValueOnBadQuality;
        public DataBindFormat()
        {
            format = null;
            requestType = typeof(void);
            add = 0;
            // Defaults leave values unchanged: adding 0 and multiplying by 1.
            multiply = 1;
        }
        /// <summary>
        /// Gives the same defaults as the parameterless constructor plus the format string;
        /// Subscribe uses it when copying a bind's format.
        /// </summary>
        public DataBindFormat(string fmt)
        {
            format = fmt;
            requestType = typeof(void);
            add = 0;
            multiply = 1;
        }
    }

    public class DataBindObjectLink
	{
		public string DataBindName;
		public object TargetObject;
		public DataBindObjectLink(string dataBindName, object targetObject)
		{
			DataBindName = dataBindName;
			TargetObject = targetObject;
		}
	}
}
