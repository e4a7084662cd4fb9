using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using ElleLix.Visualization.Graphics.Common;
using ElleLix.Visualization.Graphics.Model;
using ElleLix.Visualization.Graphics.MACommon;

using ElleLix.RuntimeData.ASBRuntimeDataContracts;
using ElleLix.RuntimeData.RuntimeDataContracts;
using ElleLix.Client.HostConfig;
using ElleLix.Client.CommonCore;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

namespace ElleLix.Visualization.Graphics.MAModel
{
    /// <summary>
    /// Proxy class for IMAContainer.
    /// Wraps IMAContainer that is created with MAModelFactory.Create().
    /// Implements IMAProxy.
    /// </summary>
    public class MAModelProxy : IMAContainer, IMAProxy
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the SessionId of this container
        /// </summary>
        public string SessionId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets logon info of user.
        /// </summary>
        public LogOnInfo? LogOnInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// The IMAProxy instance that is associated to the contained instance.
        /// </summary>
        public IMAProxy Proxy
        {
            get
            {
                return this;
            }
            set { }
        }

        #endregion Public Properties

        #region Static Methods

        /// <summary>
        /// The static constructor runs once, before the first use of the type. An exception from
        /// MAApp.Initialize becomes a TypeInitializationException, and the type then cannot be used
        /// at all. The return value of SetMaxThreads is ignored.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static MAModelProxy()
        {
            appInstances = new Dictionary<string, IMAContainer>();
            MAApp.Initialize();

            // Change default maximum thread pool value to reduce delay in convert time of monikers
            ThreadPool.SetMaxThreads(int.MaxValue, int.MaxValue);
        }

        /// <summary>
        /// Creates a new IMAContainer instance.
        /// </summary>
        /// <param name="sessionId">The session id is used as key in the global appInstances dictionary.</param>
        /// <returns>IMAProxy instance for the AppInstance.</returns>
        public static IMAContainer GetAppInstance(string sessionId)
        {
            // The argument is overwritten, so every session shares one container under a single
            // key. The plain Dictionary is not locked here, so concurrent callers must serialize
            // access themselves.
            sessionId = "SharedAppInstance"; // need to keep for backward compatibility.

            if (appInstances.ContainsKey(sessionId))
            {
                return appInstances[sessionId];
            }

            // The "AppInstance::" prefix makes the factory return an AppInstanceContainer.
            IMAContainer instance = MAModelFactory.Instance.Create(null, "AppInstance::AppInstance", null);

            appInstances.Add(sessionId, instance);
            MADiagnostics.LogTrace("[MAModelProxy] Create a new App instance container with session id: " + sessionId);
            return instance;
        }

        /// <summary>
        /// Destroy an IMAContainer instance in the global appInstances list, given session id.
        /// </summary>
        /// <param name="sessionId">Session id to search in the global appInstances list.</param>
        public static void DestroyAppInstance(string sessionId)
        {
            // This removes the shared entry whatever sessionId is passed. The container is only
            // dropped, not stopped or disposed.
            sessionId = "SharedAppInstance";  // need to keep for backward compatibility.

            if (appInstances.ContainsKey(sessionId))
            {
                appInstances.Remove(sessionId);
            }
        }

        /// <summary>
        /// A common method to handle exception and log it to tracefile.
        /// </summary>
        /// <param name="ex">C# exception.</param>
        protected static void HandleException(Exception ex, string caller = "")
        {
            // Exceptions are logged at trace level only and then swallowed by the callers.
            MADiagnostics.LogTrace(string.Format(CultureInfo.CurrentCulture, DiagnosticsResources.Error_ProcessFailed,
                caller,
                ex.Message));
            MADiagnostics.LogTrace(ex.StackTrace);
        }

        #endregion Static Methods

        #region Construction

        /// <summary>
        /// Constructor for MAModelProxy.
        /// </summary>
        /// <param name="sessionId">The sessionId is an unique key to identify the MAModelProxy</param>
        public MAModelProxy(String sessionId)
        {
            SessionId = sessionId;
        }

        #endregion Construction

        #region IMAModelProxy Load/Unload REQUEST INTERFACE

        /// <summary>
        /// Load MAModel, create instance of MAModel, process the Url properties.
        /// </summary>
        /// <param name="instance">The instance name.</param>
        /// <param name="symbol">URL to the primitive.</param>
        public void Load(string instance, string symbol)
        {
            // The container is created only on the first Load, and its type comes from that call's
            // arguments. Later Loads reuse it even when their symbol would select another type.
            if (container == null)
            {
                container = MAModelFactory.Instance.Create(instance, symbol);
                container.Proxy = this;

                // Logon info stored before the container existed is replayed here. The result of
                // SetLogonInfo is ignored.
                if (this.LogOnInfo != null)
                {
                    container.SetLogonInfo(
                        this.LogOnInfo.Value.SessionId,
                        this.LogOnInfo.Value.UserInfo,
                        this.LogOnInfo.Value.Token);
                }
            }

            container.Load(instance, symbol);
        }

        /// <summary>
        /// Overload function.
        /// Load MAModel, create instance of MAModel, process the Url properties.
        /// </summary>
        /// <param name="instance">The instance name.</param>
        /// <param name="symbol">URL to the primitive.</param>
        /// <param name="owningObject">Full tag name to the OwningObject of the widget.</param>
        /// <param name="customProperties">Custom properties to initialize widget properties.</param>
        public void Load(
            string instance,
            string symbol,
            string owningObject,
            Collection<CustomPropertyData> customProperties)
        {
            if (container == null)
            {
                container = MAModelFactory.Instance.Create(instance, symbol, owningObject, customProperties);
                container.Proxy = this;

                if (this.LogOnInfo != null)
                {
                    container.SetLogonInfo(
                        this.LogOnInfo.Value.SessionId,
                        this.LogOnInfo.Value.UserInfo,
                        this.LogOnInfo.Value.Token);
                }
            }

            container.Load(instance, symbol, owningObject, customProperties);
        }

        #endregion IMAModelProxy Load/Unload REQUEST INTERFACE

        #region IMAModelProxy REQUEST INTERFACE

        /// <summary>
        /// Read data for given locator name.
        /// </summary>
        /// <param name="locator">The given locator name.</param>
        /// <returns>Read data response.</returns>
        public ExpressionData ReadData(string locator)
        {
            if (!this.CheckContainerCreated(false))
            {
                return null;
            }

            return container.ReadData(locator);
        }

        /// <summary>
        /// Set the owning object of the model parameters.
        /// </summary>
        /// <param name="newOwningObject">A new value for the owning object of the model parameters.</param>
        public void SetOwningObject(string newOwningObject)
        {
            if (!this.CheckContainerCreated(false))
            {
                return;
            }

            container.SetOwningObject(newOwningObject);
        }

        /// <summary>
        /// Sets the security token.
        /// </summary>
        /// <param name="token">Token.</param>
        /// <returns>Success.</returns>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "token")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public bool SetSecurityToken(string token)
        {
            try
            {
                // A missing or incompatible authentication service returns false without throwing.
                if (HostConfiguration.DependencyResolver.GetService(typeof(IUserAuthentication)) is IUserAuthentication userAuthentication)
                {
                    if (userAuthentication.CurrentLoggedOnUserToken == null)
                    {
                        MADiagnostics.LogTrace("SetSecurityToken: Generating UserToken");
                        // A token object is created when none exists, so that JwtToken has
                        // something to be assigned to.
                        userAuthentication.UpdateCurrentLoggedOnUserToken("dummy", new UserToken());
                    }

                    userAuthentication.CurrentLoggedOnUserToken.JwtToken = token;
                    return true;
                }
            }
            catch (Exception except)
            {
                HandleException(except);
            }

            return false;
        }

        /// <summary>
        /// Set windows logon information.
        /// </summary>
        /// <param name="sessionId">Windows logon sessionId.</param>
        /// <param name="userInfo">User name on the domain.</param>
        /// <param name="token">The token of the user.</param>
        /// <returns>Return true if succeeded, return false if failed.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        public bool SetLogonInfo(int sessionId, string userInfo, string token)
        {
            // The info is stored first. With no container the method returns true and keeps it, so
            // Load can replay it later. With a container, a failed call clears it again.
            this.LogOnInfo = new LogOnInfo()
            {
                SessionId = sessionId,
                UserInfo = userInfo,
                Token = token
            };

            // Can't set logon info when container isn't created.
            if (!this.CheckContainerCreated(true) || container.SetLogonInfo(sessionId, userInfo, token))
            {
                return true;
            }

            this.LogOnInfo = null;

            return false;
        }

        /// <summary>
        /// Subscribe to the Presentation Controller to update subscribed tags.
        /// </summary>
        /// <param name="clientSubscriber">A Model Client subscriber object that will check subscriptions.</param>
        public void SetSubscriptionCallback(IMADataChange clientSubscriber)
        {
            if (!this.CheckContainerCreated(false))
            {
                return;
            }

            try
            {
                container.SetSubscriptionCallback(clientSubscriber);
            }
            catch (Exception except)
            {
                HandleException(except);
            }
        }

        /// <summary>
        /// Start the container.
        /// </summary>
        public void Start()
        {
            if (!this.CheckContainerCreated(true))
            {
                return;
            }

            container.Start();
        }

        /// <summary>
        /// Stop the container.
        /// </summary>
        /// <returns>True if the container has been stopped. False if not.</returns>
        public bool Stop()
        {
            if (!this.CheckContainerCreated(true))
            {
                // With no container there is nothing to stop, so this reports success.
                return true;
            }

            return container.Stop();
        }

        /// <summary>
        /// Subscribe the locator in container.
        /// </summary>
        /// <param name="locator">The locator name.</param>
        /// <returns>Operation result.</returns>
        public bool Subscribe(string locator)
        {
            if (!this.CheckContainerCreated(false))
            {
                return false;
            }

            return container.Subscribe(locator);
        }

        /// <summary>
        /// Unsubscribes all associations from getters and setters in a specific model.
        /// </summary>
        /// <param name="customProperties">Custom properties to write to.</param>
        public void SetCustomProperty(Collection<CustomPropertyData> customProperties)
        {
            if (!this.CheckContainerCreated(false))
            {
                return;
            }

            container.SetCustomProperty(customProperties);
        }

        /// <summary>
        /// Write data to specific server reference.
        /// </summary>
        /// <param name="locator">Indicate the locator name of write operation.</param>
        /// <param name="dataToWrite">The data to be written.</param>
        /// <returns>Write result.</returns>
        public WriteOperationResult WriteData(string locator, ExpressionData dataToWrite)
        {
            if (!this.CheckContainerCreated(false))
            {
                // A missing container is returned as a failed write result rather than thrown.
                return new WriteOperationResult(false, DiagnosticsResources.Error_ModelNotCreated);
            }

            return container.WriteData(locator, dataToWrite);
        }

        /// <summary>
        /// Acknowledge an alarm.
        /// After the call is completed, the system raises an alarm acknowledged event.
        /// </summary>
        /// <param name="controlLocator">The locator for the control on the graphic to acknowledge the alarm.</param>
        /// <param name="alarmId">This should be an ID of the alarm.</param>
        /// <param name="comment">The comment, which the user has entered.</param>
        /// <param name="ackUserIdentification">Userid in the form Domain\win-user-id.</param>
        /// <param name="ackNodeInfo">The workstation from where action is performed (aaAlarmOracle).</param>
        /// <returns>Return true if Ack-ing the alarm is successful, returns false if otherwise.</returns>
        public bool AckAlarm(string controlLocator, string alarmId, string comment, string ackUserIdentification, string ackNodeInfo)
        {
            if (!this.CheckContainerCreated(false))
            {
                return false;
            }

            return container.AckAlarm(controlLocator, alarmId, comment, ackUserIdentification, ackNodeInfo);
        }

        /// <summary>
        /// Acknowledge a list of alarms.
        /// After the call is completed, the system raises the alarm acknowledged event.
        /// </summary>
        /// <param name="controlLocator">The locator for the control on the graphic to acknowledge the alarms.</param>
        /// <param name="alarmIds">This should be the IDs of the alarms.</param>
        /// <param name="comment">The comment, which the user has entered.</param>
        /// <param name="ackUserIdentification">Userid in the form Domain\win-user-id.</param>
        /// <param name="ackNodeInfo">The workstation from where action is performed (aaAlarmOracle).</param>
        /// <returns>Return true if Ack-ing the alarms is successful, returns false if otherwise.</returns>
        public bool AckAlarms(string controlLocator, ArrayList alarmIds, string comment, string ackUserIdentification, string ackNodeInfo)
        {
            if (!this.CheckContainerCreated(false))
            {
                return false;
            }

            return container.AckAlarms(controlLocator, alarmIds, comment, ackUserIdentification, ackNodeInfo);
        }

        /// <summary>
        /// Execute the animation process of the container.
        /// </summary>
        /// <param name="locator">The locator name.</param>
        public void ExecuteAnimation(string locator)
        {
            if (!this.CheckContainerCreated(false))
            {
                return;
            }

            container.ExecuteAnimation(locator);
        }

        /// <summary>
        /// Get Navigation action node by name
        /// </summary>
        /// <param name="name">The name of node to get</param>
        /// <returns>the Navigation node in XML format</returns>
        public string GetNavigationNode(string name)
        {
            // There is no container check here, so calling this before Load throws
            // NullReferenceException. The same holds for SubscribeReference and WriteReference.
            return container.GetNavigationNode(name);
        }

        /// <summary>
        /// Execute customized action for symbol
        /// </summary>
        /// <param name="component">Custom component name.</param>
        /// <param name="action">Custom action name.</param>
        /// <param name="parameters">Custom action parameters as JSON string.</param>
        /// <returns>Custom action results as JSON string.</returns>
        public string CustomizedRequest(string component, string action, string parameters)
        {
            if (!this.CheckContainerCreated(false))
            {
                // An empty string stands for "no result" when no container exists.
                return string.Empty;
            }

            return container.CustomizedRequest(component, action, parameters);
        }

        #endregion IMAModelProxy REQUEST INTERFACE

        #region IMAModelProxy ModelAdapter true API

        /// <summary>
        /// Get credentials
        /// </summary>
        /// <param name="keyList">List of keys of the credentials to be fetched</param>
        /// <returns>Base 64 encoded strings of name, value pair or empty string where pairs are separated by a colon</returns>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "keyList")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public ArrayList GetCredentials(ArrayList keyList)
        {
            ArrayList retList = new ArrayList();

            // A null or empty keyList returns an empty list without logging.
            if (keyList != null && keyList.Count > 0)
            {
                MADiagnostics.LogTrace("Get credentials information.");
                try
                {
                    if (HostConfiguration.DependencyResolver.GetService(typeof(IUserAuthentication)) is IUserAuthentication userAuthentication)
                    {
                        // Before any lookup, a UserToken is created when the current user has
                        // none, so that an existing token is kept.
                        if (userAuthentication.CurrentLoggedOnUserToken == null)
                        {
                            SetSecurityToken(new UserToken().ToString());
                        }

                        for (int i = 0; i < keyList.Count; i++)
                        {
                            // Each key adds exactly one entry, either encoded or empty, so result
                            // positions match keyList. A dictionary lacking "Username" or
                            // "Password" throws. The catch then returns only the entries added
                            // before that key.
                            IDictionary<string, string> credentialInfo = userAuthentication.GetNamedCredentials(keyList[i].ToString());
                            if (credentialInfo != null)
                            {
                                string nameValue = credentialInfo["Username"] + ":" + credentialInfo["Password"];

                                // for data security we will send over encoded string
                                // we will decode 
                                string nvpair = Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(nameValue));
                                retList.Add(nvpair);
                                MADiagnostics.LogTrace("Successfully got credential for credential name: " + keyList[i].ToString());
                            }
                            else
                            {
                                MADiagnostics.LogTrace("Failed to get credential for: " + keyList[i].ToString());
                                retList.Add(string.Empty);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MADiagnostics.LogTrace("Failed to get credential." + ex.Message);
                }
            }

            return retList;
        }

        /// <summary>
        /// Executes the SubscribeReference
        /// </summary>
        /// <param name="referenceName">The reference name of the tag to subscribe to for bidirectional</param>
        /// <returns>bool</returns>
        public bool SubscribeReference(string referenceName)
        {
            return container.SubscribeReference(referenceName);
        }

        /// <summary>
        /// Executes the WriteReference
        /// </summary>
        /// <param name="referenceName">The reference name of the tag to write to</param>
        /// <param name="dataToWrite">The data to be written</param>
        /// <returns>WriteOperationResult</returns>
        public WriteOperationResult WriteReference(string referenceName, ExpressionData dataToWrite)
        {
            return container.WriteReference(referenceName, dataToWrite);
        }

        #endregion IMAModelProxy ModelAdapter true API

        #region Private methods

        /// <summary>
        /// Check whether inner container is created.
        /// Output error log if it isn't created. Error log output level is from verbose to trace.
        /// Error log needn't be output to info level, to avoid log file too huge.
        /// </summary>
        /// <param name="silent">true to return without a log entry if the container is not created</param>
        /// <param name="caller">The caller name.</param>
        /// <returns>True if container has been created. False if not.</returns>
        private bool CheckContainerCreated(bool silent = false, [CallerMemberName] string caller = "")
        {
            // The warning is written only when silent is false. Start, Stop and SetLogonInfo
            // pass true and so return silently.
            if (container == null)
            {
                if (!silent)
                {
                    MADiagnostics.LogWarning(DiagnosticsResources.Error_ModelNotCreated + " From: " + caller);
                }

                return false;
            }

            return true;
        }

        #endregion Private methods

        #region Private members

        /// <summary>
        /// Container instance that is associated to this proxy.
        /// </summary>
        private IMAContainer container;

        /// <summary>
        /// Dictionary that holds all container instances that are associated to AppInstances.
        /// </summary>
        private static Dictionary<string, IMAContainer> appInstances;

        #endregion Private members
    }
}
