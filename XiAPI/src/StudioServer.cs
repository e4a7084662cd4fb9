using System;
using System.Collections.Generic;
using System.Resources;
using System.Text;
using System.ServiceModel;
using System.Windows.Forms;
using XiAPI;
using Xi.Client.Base;
using Xi.Client.Base.API;
using Xi.Common.Support.Constants;
using Xi.Common.Support.Extensions;
using Studio.Libraries;
using Xi.Client.Credentials;

namespace XiAPI
{
    public class StudioServer
    {
        #region Construction/Destruction
        /// <summary>
        /// Default constructor/destructor.
        /// </summary>
        public StudioServer()
        {
            _connection = new StudioClientConnection();
            _groups = new Dictionary<int, StudioGroup>();
            _callBacks = null;
            _startNode = "";
        }

        /// <summary>
        /// The finalizer releases the connection if the owner never called Clear or removed every
        /// group.
        /// </summary>
        ~StudioServer()
        {
            Clear();
        }

        public void Clear()
        {
            if (_connection != null)
            {
                _connection.Clear();
            }
        }

        #endregion


        #region String Methods

        /// <summary>
        /// Appends the path of the configuration folder to the server file name and add the XIS extension
        /// The method checks that the parameters are valid.
        /// </summary>
        /// <param name="configPath">The configuration folder name.</param>
        /// <param name="serv">The XI server.</param>
        /// <returns>the full path name of the server file</returns>
        private string GetFileName(string configPath, string serv)
        {
            // Null or empty inputs yield null rather than a malformed path.
            if (configPath == null || serv == null)
                return null;

            if (serv == "")
                return null;

            // For example, configPath "C:\Cfg" and serv "Plant1" give "C:\Cfg\Plant1.xis".
            return configPath + @"\" + serv + ".xis";
        }

		#endregion


		#region Server methods

		/// <summary>
		/// Opens the server configuration window
		/// </summary>
		/// <param name="configPath">the folder where the configuration files are stored.</param>
		/// <param name="serv">server name.</param>
		/// <returns>true if succeeded.</returns>
		public bool ConfigServer(string configPath, string serv)
		{
			return StudioXiEng.ConfigServer(configPath, serv);
		}

        /// <summary>
        /// Deletes a server from the configuration folder.
        /// </summary>
        /// <param name="configPath">the folder where the configuration files are stored.</param>
        /// <param name="serv">server name.</param>
        /// <returns>true if succeeded.</returns>
        public bool DeleteServer(string configPath, string serv)
        {
            return StudioXiEng.DeleteServer(configPath, serv);
        }

		/// <summary>
		/// Server connection endpoint information (.xis file).
		/// </summary>
		/// <param name="configPath">the folder where the configuration files are stored.</param>
		/// <param name="serv">name of the server.</param>
		/// <param name="callBacks">interface of a class that implements the ICallback interface.</param>
		/// <returns>true if the server information was found.</returns>
		public bool SetServerInfo(string configPath, string serv, ICallBack callBacks)
		{
			// Must run before connecting, subscribing or adding groups, since those read
			// _serverInfo and the callback interface.
			_serverInfo = StudioXiEng.GetServerInfo(configPath, serv);
			if (_serverInfo == null)
				return false;

			// The callback is stored only when the server file was found, so a failed lookup
			// leaves any earlier callback in place.
			_callBacks = callBacks;
			Log.SetCallBackInterface(callBacks);
			
			return true;
        }

        /// <summary>
        /// Connects to the selected server.
        /// </summary>
        /// <returns></returns>
        private bool Connect()
        {
            if (_connection == null)
                return false;

            // Uses the info from SetServerInfo; it is null until that call succeeds.
            return _connection.Connect(_serverInfo, true);
        }

        /// <summary>
        /// Checks the connection to the server, optionally connecting when not connected.
        /// </summary>
        /// <param name="connect">if true, tries to connect when not connected.</param>
        /// <returns></returns>
        public bool CheckConnection(bool connect)
        {
            // check if the connection to the server exists
            if (_connection == null)
                return false;

            // check if we are connected
            if (_connection.IsConnected())
                return true;

            // When connect is false, a dropped connection is reported rather than reopened.
            if (!connect)
                return false;

            // not connected, so I try to connect
            if (!_connection.Connect(_serverInfo, true))
                return false;

            return true;
        }
        #endregion

        #region Browsing
        /// <summary>
        /// Uses its own short-lived connection, so browsing never disturbs the connection used by
        /// the groups.
        /// </summary>
        public bool BrowseItem(string configPath, string serv, string startBrowsePath, bool folderOnly, out string instanceId, out string browsePath)
        {
            instanceId = "";
            browsePath = "";

            StudioServerInfo serverInfo = StudioXiEng.GetServerInfo(configPath, serv);
            if (serverInfo == null)
            {
                MessageBox.Show(String.Format(Strings.InvalidConfigurationFile), String.Format(Strings.OpcDotNet), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            StudioClientConnection connection = new StudioClientConnection();
            BrowseDlg dialog = null;

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Connect's result is not checked; a failed connection shows up as a null context
                // below.
                connection.Connect(serverInfo, false);
                XiContext xiContext = connection.GetContext();
                // The cursor is restored only when no exception occurs before this line.
                Cursor.Current = Cursors.Arrow;
                if (xiContext == null)
                {
                    return false;
                }
                // start to browse
                dialog = new BrowseDlg(startBrowsePath, xiContext, folderOnly);
                dialog.ShowDialog();
            }
            finally
            {
                // Disposed whether or not the dialog was shown; the dialog only needs the context
                // while it is open.
                connection.Clear();
            }

            // The null-context path returns inside try, so dialog is non-null here unless creating
            // or showing it threw.
            XiError error = dialog.GetLastError();

            if (error == XiError.XiSuccess)
            {
                instanceId = dialog.GetSelectedNode();
                browsePath = dialog.GetPath();
                // The selection is copied out even if the user cancelled, but the return value
                // reports the cancel.
                return !dialog.HasCancelled();
           }

            MessageBox.Show(String.Format(Strings.InvalidConnection), String.Format(Strings.OpcDotNet), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
        #endregion

        #region connection methods
        public static string[] GetServerList(string path)
        {
		    return StudioXiEng.GetServerList(path);
	    }

		#endregion

		#region Group methods

		/// <summary>
		/// Add a group to the server.
		/// </summary>
		/// <param name="group">the group id.</param>
		/// <param name="numItems">the number of items in the group.</param>
		/// <param name="sStartingNode">the path to prefix to the items included in this group.</param>
		/// <returns></returns>
		public bool AddGroup(int group, int numItems, String sStartingNode)
		{
			// The starting node is shared by the whole server, so each AddGroup call replaces the
			// prefix used by SetItem for every group.
			_startNode = sStartingNode;

			// cleaning of the startingNode to get a valid string
			if (_startNode != "" && _startNode[_startNode.Length - 1] == '/')
				_startNode = _startNode.Substring(0, _startNode.Length - 1);

			// check if the group already exists
			if (_groups.ContainsKey(group))
				return false;

			// now, we can add the group
			StudioGroup g = new StudioGroup(_callBacks, group);
			_groups.Add(group, g);
			return true;
		}

		/// <summary>
		/// Sets the subscription parameters of a group.
		/// </summary>
		/// <param name="group">group id.</param>
		/// <param name="enable">if true, the subscription is enabled.</param>
		/// <param name="publishRate">Estimate of the update rate expressed in milliseconds.</param>
		/// <returns></returns>
		public bool SetSubscription(int group, bool enable, UInt32 publishRate)
		{
			// _serverInfo must already be set, otherwise the CallBackChecked access below throws.
			if (!_groups.ContainsKey(group))
				return false;

			_groups[group].SetSubscription(enable, publishRate, _serverInfo.CallBackChecked);
			return true;
		}

		/// <summary>
		/// retry failed items to connect in all groups
		/// </summary>
		public void RetryFailedItems()
		{
			// Only retries when already connected; no reconnect is attempted here.
			if (!CheckConnection(false))
				return;

			foreach (KeyValuePair<int, StudioGroup> pair in _groups)
			{
				_groups[pair.Key].RetryFailedItems();
			}
		}

        /// <summary>
        /// Set the InstanceId of an item in the group
        /// </summary>
        /// <param name="group">the group id.</param>
        /// <returns></returns>
        public bool SetInstanceId(int group, int item, string instanceid)
        {
            if (!_groups.ContainsKey(group))
                return false;

           _groups[group].SetInstanceId(item, instanceid);
           return true;
        }

                
		/// <summary>
		/// Remove the group from the group collection
		/// </summary>
		/// <param name="group">the group id.</param>
		/// <returns></returns>
		public bool RemoveGroup(int group)
		{
			if (!_groups.ContainsKey(group))
				return false;

			_groups[group].Clear();
			_groups.Remove(group);

			// if there aren't anymore subscription, we disconnect
			if (_groups.Count == 0)
			{
				try
				{
					Clear();
				}
				catch
				{
				}
			}

			return true;
		}

        /// <summary>
        /// True if the server is connected and at least one group still reports a connection.
        /// </summary>
        private bool CheckConnectionGroups()
        {
            if (!CheckConnection(false))
                return false;

            foreach (KeyValuePair<int, StudioGroup> pair in _groups)
            {
                if (pair.Value.IsConnected())
                    return true;
            }
            return false;
        }

		/// <summary>
		/// Activate or deactivate the group.
		/// </summary>
		/// <param name="group">the group id.</param>
		/// <returns></returns>
		public bool EnableGroup(int group, bool enable)
		{
			if (!_groups.ContainsKey(group))
				return false;

			if (enable)
			{
				// Enabling may open the server connection on demand; disabling never connects.
				if (!CheckConnection(true))
					return false;

				// reconnect the group
				if (!_groups[group].CreateSubcription(_connection.GetContext(), 0, _serverInfo.CallBackChecked))
					return false;
			}
			else
			{
                // A new resource manager is built on each disable call.
                ResourceManager rm = new ResourceManager("XiAPI.Properties.Resources", typeof(XiAPI.Properties.Resources).Assembly);
                // Group ids are shown 1-based in the trace, e.g. group 0 is logged as 1.
                Log.Trace(TraceOption.subscription, TraceVerbosity.traceInfo, String.Format(rm.GetString("disconnectgroup"), group + 1));
				// Disconnect runs before the check below, so this group no longer counts as
				// connected.
				_groups[group].Disconnect();

				// if there aren't anymore connected group, disconnect from the server
				if (!CheckConnectionGroups())
				{
					// Disconnecting the last connected group also closes the server connection;
					// the groups stay in the dictionary.
					_connection.Clear();
					Log.Trace(TraceOption.subscription, TraceVerbosity.traceInfo, rm.GetString("disconnectserver"));
				}
			}

			return true;
		}

		/// <summary>
		/// add an item to the specified group.
		/// </summary>
		/// <param name="group">group id.</param>
		/// <param name="item">Sequence or index of the item within the group defined by the invoker (.NET IDE client).
		/// This value will be returned with data change callback as a callback.</param>
		/// <param name="sInstance">instance id, or URL found on the opcnode.</param>
		/// <param name="active">if true, the item is immediately put in the subscription.</param>
		/// <returns></returns>
		public bool SetItem(int group, int item, string sInstance, bool active)
        {
			if (!_groups.ContainsKey(group))
				return false;

			// The instance id is prefixed with the starting node stored by the most recent
			// AddGroup.
			String instanceId = _startNode + sInstance;
            return _groups[group].AddItem(item, instanceId, active);
		}

		#endregion

		/// <summary>
		/// Put the single item(s) active or inactive
		/// </summary>
		/// <param name="group">the group id.</param>
		/// <param name="items">item set</param>
		/// <param name="activeItems">The array of boolean enable value</param>
		/// <returns></returns>
		public bool SetActive(int group, List<int> items, List<bool> activeItems)
		{
			if (!CheckConnection(false))
				return false;

			if (!_groups.ContainsKey(group))
				return false;

			List<int> activeMonitoreableItems = new List<int>();
			List<int> inactiveMonitoreableItems = new List<int>();

			// items and activeItems are paired by index, so items needs at least activeItems.Count
			// entries or indexing throws.
			for (int i = 0; i < activeItems.Count; i++)
			{
				if (activeItems[i])
				{
					// set the active items
					activeMonitoreableItems.Add(items[i]);
				}
				else
				{
					inactiveMonitoreableItems.Add(items[i]);
				}
			}

			// set the remaining items
			bool inactiveSet = _groups[group].SetEnableItems(false, inactiveMonitoreableItems);
			bool activeSet = _groups[group].SetEnableItems(true, activeMonitoreableItems);

			return (inactiveSet & activeSet);
		}

		/// <summary>
		/// read the items of the specified group reading runtime data immediately
		/// </summary>
		/// <param name="group">group id.</param>
		/// <returns></returns>
		public XiError Read(int group, int maxItemsPerRead, out Dictionary<int, XiValue> values)
		{
			// values is always assigned, as an empty dictionary when the connection or group check
			// fails.
			values = new Dictionary<int, XiValue>();
			if (!CheckConnection(false))
				return XiError.InvalidConnection;

			if (!_groups.ContainsKey(group))
				return XiError.InvalidGroup;

			return _groups[group].Read(maxItemsPerRead, out values);
		}


        /// <summary>
        /// write a series of items for the specified group
        /// </summary>
        /// <param name="group">group id.</param>
        /// <returns></returns>
        public XiError Write(int group, List<int> itemsIndexes, List<object> values)
        {
            if (!CheckConnection(false))
                return XiError.InvalidConnection;

            if (!_groups.ContainsKey(group))
                return XiError.InvalidGroup;

            return _groups[group].Write(itemsIndexes, values);
        }

		private ICallBack _callBacks;
		private StudioClientConnection _connection = null;
		private Dictionary<int, StudioGroup> _groups;
		private string _startNode;
		private StudioServerInfo _serverInfo = null;

		public static List<string> GetDiscoverServers()
		{
            List<string> serverlist = new List<string>();
			try
			{
				// Peer name resolution can throw when the service is unavailable; any failure
				// returns null, not an empty list.
				List<string> MetaDataExOpcEndPoints = PNRPHelper.ResolveServices("XiDiscoveryServerMesh");
				foreach(string endpoint in MetaDataExOpcEndPoints)
				{
					serverlist.Add(endpoint);
				}
			}
			catch 
			{
				return null;
			}

			return serverlist;
		}

		public bool HasPendingWrite(int group)
		{
			// Always returns false for every group.
			return false;
		}
	};  //StudioServer
}
