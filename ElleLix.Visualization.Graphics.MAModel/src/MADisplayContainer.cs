namespace ElleLix.Visualization.Graphics.MAModel {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using ElleLix.Visualization.Graphics.MACommon;
    using ElleLix.Visualization.Graphics.MAContractsLib.Contracts;
    using ElleLix.Visualization.Graphics.MAExporter;
    using ElleLix.Visualization.Graphics.ModelProxyLibrary;
    using ElleLix.Visualization.Services;
    using ElleLix.Visualization.Services.RuntimeData.ExpressionManager;
    using ElleLix.Visualization.Services.RuntimeData.TableBase;
    using CustomWidgetSdkCore;
    using CustomWidgetSdkCore.Contracts;
    using ASBIdataProvider = ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider;
    using RuntimeDataContracts = ElleLix.RuntimeData.RuntimeDataContracts;
    using RuntimeDataSupport = ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;
    using SubscriptionManager = ElleLix.Visualization.Services.RuntimeData.SubscriptionManager;


    /// <summary>
    /// Provides an in proc adaptor model to access IGraphicObject.
    /// </summary>
    /// <remarks>
    /// MADisplayContainer will raise ModelAccess CLR eventss (IMADataChange) to let session manager notify client.
    /// MADisplayContainer will also provides access to IGraphicObject.
    /// </remarks>
    public partial class MADisplayContainer : Model.DisplayContainer, IMAContainer {
        #region Private Fields

        /// <summary>
        /// Shared by every container in the process and created on first use through SdkProxy, so
        /// all SDK calls from all displays go through this one instance.
        /// </summary>
        private static IWidgetSdkProxy sdkProxy;

        /// <summary>
        /// Guards creation of sdkProxy; it is assigned in the static constructor, so it exists
        /// before any instance can read SdkProxy.
        /// </summary>
        private static object sdkProxyLock;

        /// <summary>
        /// Returned by GetConnectionString instead of the repository name when MAApp.AigProductCode
        /// matches the product name it is compared with.
        /// </summary>
        private const string InTouchConnectionString = "intouch";

        /// <summary>
        /// Double-checked creation: the unlocked read returns an existing proxy without taking the
        /// lock, and the second null test inside the lock keeps two threads that both saw null from
        /// building two proxies.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private IWidgetSdkProxy SdkProxy {
            get {
                if (sdkProxy != null)
                    return sdkProxy;

                lock (sdkProxyLock) {
                    if (sdkProxy == null)
                        sdkProxy = new WidgetSdkProxy(
                            new WidgetSdkTestImpl(),
                            null,
                            new WidgetSerialization()
                        );
                }

                return sdkProxy;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Entry point for sdklib requests coming from CustomizedRequest. A category of
        /// subscribeProp, in any case, registers a change callback; every other category is passed
        /// to SdkExecuteMethod with the same values. Whatever string the proxy returns is handed
        /// back unchanged.
        /// </summary>
        public virtual string SdkRequestRequest(
            string category,
            string component,
            string action,
            string parameters
        ) {
            // Clients may send parameters as a JSON string literal: the text "Tank1.PV" including
            // its quotes becomes Tank1.PV. Text that is not valid JSON throws, and the empty catch
            // keeps it exactly as it came.
            try {
                parameters = Newtonsoft.Json.JsonConvert
                    .DeserializeObject<string>(parameters);
            } catch {
            }

            // Logged after unwrapping, so the trace shows the parameters as they are actually
            // dispatched.
            MADiagnostics
                .LogTrace(
                    "[Request] Category: " +
                    category +
                    " Component: " +
                    component +
                    " action: " +
                    action +
                    " parameters: " +
                    parameters
                );

            // register property event
            if (string.Equals("subscribeProp", category, StringComparison.OrdinalIgnoreCase)) {
                // For subscribeProp, action is handed to SdkRegPropertyChanged and the unwrapped
                // parameters text is captured as the name every later change is reported under.
                string subscribePropName = parameters;

                return SdkProxy.SdkRegPropertyChanged(
                    action,
                    delegate(string newValue) {
                        // Each new value is reported as a String-typed PropertyData under the
                        // captured name; WrapperOnPropertyDataChange drops it once disposal has
                        // started or while no subscriber is set, and swallows subscriber failures.
                        PropertyData e = new PropertyData(
                            subscribePropName,
                            IwsDataType.String,
                            newValue
                        );
                        WrapperOnPropertyDataChange(e);
                    }
                );
            }

            // else dispatch call
            return SdkProxy.SdkExecuteMethod(
                category,
                component,
                action,
                parameters,
                null
            );
        }

        /// <summary>
        /// Splits the component argument into component and category with
        /// ContainerBase.GetComponentAndCategoryName and routes only the sdklib component, compared
        /// without case, to SdkRequestRequest; every other component gets an empty string and no
        /// call is made.
        /// </summary>
        public virtual string CustomizedRequest(
            string component,
            string action,
            string parameters
        ) {
            string category;
            component = ContainerBase.GetComponentAndCategoryName(component, out category);

            if (string.Equals("sdklib", component, StringComparison.OrdinalIgnoreCase))
                return SdkRequestRequest(
                    category,
                    component,
                    action,
                    parameters
                );

            return string.Empty;
        }

        #endregion

        #region security

        /// <summary>
        /// Shared by all containers; filled lazily by SecurityProxy and used by OnSetLogOnInfo when
        /// no token is supplied.
        /// </summary>
        private static ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts.ISecurityProxy
            securityProxy;

        /// <summary>
        /// Unlike SdkProxy, every read takes securityProxyLock; the proxy is created through
        /// ClientFactory on the first read and later reads return that same instance.
        /// </summary>
        public static
            ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts.ISecurityProxy
            SecurityProxy {
            get {
                lock (securityProxyLock) {
                    // ensure we have a proxy
                    if (securityProxy == null) {
                        securityProxy = ClientFactory
                            .Create<ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts.ISecurityProxy>(
                                true
                            );
                    }
                }

                return securityProxy;
            }
        }

        /// <summary>
        /// Created in the static constructor; serializes creation of securityProxy.
        /// </summary>
        private static object securityProxyLock;

        /// <summary>
        /// User identity of this container, replaced on each OnSetLogOnInfo call.
        /// HasValidSecurityInfo decides from it whether loads are session-scoped, whether a
        /// per-user data connection is opened and which session id GetUserSessionId returns.
        /// </summary>
        private ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts.UserInfo
            securityInfo;
        /// <summary>
        /// Upper bound for StartTransitoryTimer: once more than this many milliseconds have passed
        /// since polling began, it stops without setting the status.
        /// </summary>
        private const int TransitoryStatusCheckMaxDuration = 3000; //ms
        /// <summary>
        /// Delay before the first status poll and between polls; together with the 3000 ms bound
        /// this gives at most about six polls per animation run.
        /// </summary>
        private const int TransitoryStatusCheckInterval = 500; //ms
        /// <summary>
        /// Applied process-wide as Model.DisplayContainer.ScriptExecutionTimeout by
        /// InitialConfiguration; StopContainer only prints this value in its log text.
        /// </summary>
        private const int WaitForStartScriptsDoneTimeout = 5000;
        /// <summary>
        /// How long StopContainer blocks waiting for the symbol's tasks before it logs and moves
        /// on.
        /// </summary>
        private const int WaitToStopScriptsTimeout = 100;
        /// <summary>
        /// SymbolReferenceName used when Load gets no symbol; ProcessDirtyAndSetFlag compares
        /// against it to skip the locale switch for such containers.
        /// </summary>
        private const string EmptySymbolReferenceName = ".";

        /// <summary>
        /// A non-empty token wins: the user info is read from the token itself and userInfo is
        /// ignored; otherwise the shared security proxy resolves userInfo. sessionId is not used.
        /// The result is true on every path, even when no usable user info came back.
        /// </summary>
        public virtual bool OnSetLogOnInfo(int sessionId, string userInfo, string token) {
            if (!string.IsNullOrEmpty(token)) {
                securityInfo = SecurityTokenExtensions.GetUserInfoFromToken(token);
            } else {
                securityInfo = SecurityProxy.GetUserLogOnInfo(userInfo);
            }

            // Only a user name plus a token opens the per-user data connection; otherwise
            // securityInfo is kept but loads stay on the shared connection.
            if (HasValidSecurityInfo()) {
                MADiagnostics
                    .LogTrace(
                        "[Runtime Security] Get user token with domain name: " +
                        (securityInfo.DomainName ?? "NULL") +
                        " user name: " +
                        (securityInfo.UserName ?? "NULL") +
                        "."
                    );

                CreateInTouchSession(GetUserSessionId());
            }

            return true;
        }

        /// <summary>
        /// Derives the session key from the connection string and the hashed user id, then reuses
        /// or creates the connection stored under that key.
        /// </summary>
        private void CreateInTouchSession(uint sessionIdentifier) {
            string connectionString = GetConnectionString();
            string sessionConnectionString = GetSessionConnectionString(sessionIdentifier,
                connectionString);
            GetSessionBasedInTouchConnection(sessionConnectionString);
        }

        private string GetDomainNameAndUserName() {
            if (HasValidSecurityInfo()) {
                return (securityInfo.DomainName ?? string.Empty) +
                       "\\" +
                       (securityInfo.UserName ?? string.Empty);
            }
            return null;
        }

        /// <summary>
        /// Opens a data connection for the current user at most once per session key: if
        /// ConnectionMap already holds the key, nothing is done. Otherwise a data client is created
        /// for the plain connection string and registered with the user's session id, and the entry
        /// is then read back under the session key, so the code expects AddInprocDataProvider to
        /// file it under that composed key.
        /// </summary>
        private void GetSessionBasedInTouchConnection(string sessionConnectionString) {
            RuntimeDataContracts.IRuntimeClientDataProvider dataConnection =
                null;

            if (!string.IsNullOrEmpty(GetDomainNameAndUserName())) {
                if (
                    !SubscriptionManager
                        .SubscriptionManager
                        .Instance
                        .ConnectionMap
                        .TryGetValue(
                            sessionConnectionString,
                            out dataConnection)) {
                    var connectionString = GetConnectionString();
                    var dataClient = new ASBIdataProvider
                        .ASBDataClient(connectionString);

                    SubscriptionManager
                        .SubscriptionManager
                        .Instance
                        .AddInprocDataProvider(
                            connectionString,
                            new ASBIdataProvider.DataConnection(
                                connectionString,
                                dataClient
                            ),
                            GetUserSessionId()
                        );
                    dataConnection = SubscriptionManager
                        .SubscriptionManager
                        .Instance
                        .ConnectionMap[sessionConnectionString];

                    // Attached only to a connection created here, so each later connect activates
                    // the user on it; the immediate call below covers a connection that is already
                    // up.
                    dataConnection.Connected += Connection_Connected;

                    var connection = dataConnection as
                        ASBIdataProvider
                        .DataConnection;

                    // Activation needs the concrete DataConnection type; any other provider
                    // implementation gets no user token at this point.
                    if (dataConnection.IsConnected && connection != null) {
                        connection
                            .ActivateUser(
                                new RuntimeDataContracts.UserToken() {
                                    UserName = GetDomainNameAndUserName(),
                                    JwtToken = securityInfo.Token,
                                    IdType = ushort.MaxValue
                                }
                            );
                    }
                }
            }
        }

        /// <summary>
        /// Reads securityInfo when the event fires, so a reconnect after a later logon sends the
        /// newer user and token. Nothing is sent when the sender is not a DataConnection or no
        /// valid user is set.
        /// </summary>
        private void Connection_Connected(object sender, System.EventArgs e) {
            var connection = sender as
                ASBIdataProvider
                .DataConnection;
            var domainNameAndUserName = GetDomainNameAndUserName();

            if (connection != null && 
                !string.IsNullOrEmpty(domainNameAndUserName))
                connection
                    .ActivateUser(
                        new RuntimeDataContracts.UserToken() {
                            UserName = domainNameAndUserName,
                            JwtToken = securityInfo.Token,
                            IdType = ushort.MaxValue
                        }
                    );
        }

        /// <summary>
        /// Valid means a user name and a token are both present; the domain name may be null or
        /// empty.
        /// </summary>
        private bool HasValidSecurityInfo() {
            return securityInfo != null &&
                   !string.IsNullOrEmpty(securityInfo.UserName) &&
                   !string.IsNullOrEmpty(securityInfo.Token);
        }

        private uint GetUserSessionId() {
            if (!HasValidSecurityInfo())
                return 0;
            return (uint) GetDomainNameAndUserName().GetHashCode();
        }

        /// <summary>
        /// A uint is never below zero, so only 0 returns the connection string unchanged; for
        /// example 12345 with "conn" gives "12345-conn". The composed string is the key looked up
        /// in ConnectionMap.
        /// </summary>
        public static string GetSessionConnectionString(
            uint sessionIdentifier,
            string connectionString
        ) {
            return sessionIdentifier <= 0
                ? connectionString
                : sessionIdentifier + "-" + connectionString;
        }

        /// <summary>
        /// Picks the connection name shared by the load and session code: the constant declared
        /// above when the product code matches the compared name ignoring case, otherwise
        /// MAApp.AppSettingsRepositoryName.
        /// </summary>
        private static string GetConnectionString() {
            return MAApp.AigProductCode
                .Equals("InTouch", StringComparison.OrdinalIgnoreCase)
                ? InTouchConnectionString
                : MAApp.AppSettingsRepositoryName;
        }

        #endregion

        #region Animation Execute Function

        /// <summary>
        /// Execute animation base on animation locator
        /// </summary>
        /// <param name="locator"> s:[],i:[3,int,int] </param>
        public void ExecuteAnimation(string locator) {
            // Parsing and queuing happen on the caller's thread, the animation itself later on the
            // sync timer thread. Any exception here, including an event number too large for
            // int.Parse, ends in HandleException.
            try {
                // Without a client subscriber no animation is run; the request is only logged.
                if (subscriber == null) {
                    MADiagnostics.LogTrace(
                        string.Format(
                            CultureInfo.CurrentCulture,
                            DiagnosticsResources.FailedToExecuteAnimation,
                            locator
                        )
                    );
                    return;
                }

                //s:[],i:[3,10,0]
                MatchCollection matches = animationRegex.Matches(locator);

                // animationRegex captures the element path in group 1, the event type in group 3
                // and the animation index in group 4: "s:[2,0],i:[3,10,5]" gives path 2 then 0,
                // event 10 and animation 5. A locator that does not match does nothing.
                if (matches.Count > 0) {
                    Queue<string> indexes = new Queue<string>(
                        matches[0].Groups[1].Value.Split(new[] {','})
                    );
                    string eventType = matches[0].Groups[3].Value;
                    string animationIndex = matches[0].Groups[4].Value;

                    // Consumes the index queue level by level; a bad index or path returns null,
                    // which the queued action then ignores.
                    Animator.Animation animation = GetAnimation(
                        this,
                        indexes,
                        animationIndex
                    );

                    // Only queued here; the action runs on a later sync timer tick unless the
                    // dispatcher token is cancelled first.
                    Dispatch(
                        () => ExecuteAnimation(
                            animation,
                            eventType
                        ),
                        DispatcherCancellationTokenSource
                    );

                    // This trace is written as soon as the action has been queued, before the
                    // timer has run it.
                    if (animation != null && animation.GraphicElement != null)
                        MADiagnostics
                            .LogTrace(
                                string.Format(
                                    CultureInfo.CurrentCulture,
                                    DiagnosticsResources.Write_ExecutedAnimation,
                                    animation.Type,
                                    (Client.Scripting.TriggerType) int.Parse(
                                        eventType,
                                        CultureInfo.CurrentCulture
                                    ),
                                    animation.GraphicElement
                                        .GetHierarchicalName()
                                )
                            );
                }
            } catch (Exception e) {
                HandleException(e);
            }
        }

        /// <summary>
        /// Runs the animation's action for the event type, a TriggerType number ("10" is
        /// OnLeftUp), then polls the animation's status until it is good. Runs on the sync timer
        /// thread; a missing animation is ignored and a failing action is only logged.
        /// </summary>
        private void ExecuteAnimation(Animator.Animation animation, string eventType) {
            if (animation == null)
                return;

            try {
                Client.Scripting.TriggerType type = (Client.Scripting.TriggerType) int.Parse(
                    eventType,
                    CultureInfo.CurrentCulture
                );
                animation.Execute(type);
                // Polling starts only after Execute returns normally; an action that throws skips
                // the status check.
                StartTransitoryTimer(this, animation, type);
            } catch (Exception e) {
                HandleException(e);
            }
        }

        #endregion

        #region Acknowlege alarm

        /// <summary>
        /// Checks run in this order and each failure logs and returns false: read-only connection,
        /// empty locator, no element at the locator, element not rendered by an
        /// AlarmControlRenderer. Once those pass the result is true even if the acknowledgment
        /// itself throws, because that exception is only logged.
        /// </summary>
        public bool AckAlarm(
            string controlLocator,
            string alarmId,
            string comment,
            string ackUserIdentification,
            string ackNodeInfo
        ) {
            if (MAApp.ReadOnlyConnection) {
                MADiagnostics
                    .LogTrace(DiagnosticsResources.AlarmAck_ErrorAckReadonly);
                return false;
            }

            if (string.IsNullOrEmpty(controlLocator)) {
                MADiagnostics.LogTrace(
                    DiagnosticsResources.AlarmAck_ErrorLocatorNotSet
                );
                return false;
            }

            MADiagnostics.LogTrace(
                string.Format(
                    CultureInfo.CurrentCulture,
                    DiagnosticsResources.AlarmAck_AckAlarm,
                    alarmId,
                    comment ?? "NULL",
                    ackUserIdentification ?? "NULL",
                    ackNodeInfo ?? "NULL"
                )
            );

            // The property reference is null, so only expression-form locators such as
            // "s:[1,0],i:[4,3]" can resolve; any other form reaches the property-name lookup with
            // a null name and gives null.
            Model.GraphicElement ge = GetGraphicElement(
                this,
                controlLocator,
                null
            );

            if (ge == null) {
                MADiagnostics.LogTrace(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        DiagnosticsResources.AlarmAck_ErrorCannotFindControlByLocator,
                        controlLocator
                    )
                );
                return false;
            }

            AlarmControlRenderer alRender = (ge.GetRenderElement as AlarmControlRenderer);

            if (alRender == null) {
                MADiagnostics.LogTrace(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        DiagnosticsResources.AlarmAck_ErrorNoAlarmRenderer,
                        ge.HierarchicalNameRelativeToHostingSymbol
                    )
                );
                return false;
            }

            try {
                string nodeName;
                string domainName;

                // Only the node name taken from ackNodeInfo is kept: the domain output is
                // overwritten just below with the client's domain, or with the process user's
                // domain when the client reports none.
                GetNodeAndDomain(
                    ackNodeInfo,
                    out domainName,
                    out nodeName
                );
                string aliasIdentification = MAApp.ClientUserName;
                domainName = MAApp.ClientDomainName;
                domainName = String.IsNullOrEmpty(domainName)
                    ? System.Environment.UserDomainName
                    : domainName;
                // The caller's ackUserIdentification is replaced, so both identity arguments of
                // the acknowledgment carry MAApp.ClientUserName.
                ackUserIdentification = aliasIdentification;

                // A single id is wrapped in an array, the same shape AckAlarms passes for many
                // ids.
                alRender.AckAlarm(
                    new string[] {alarmId},
                    comment,
                    aliasIdentification,
                    nodeName,
                    domainName,
                    ackUserIdentification
                );
            } catch (Exception e) {
                HandleException(e);
            }

            return true;
        }

        /// <summary>
        /// Same guards, identity handling and true result after the guards as AckAlarm, for several
        /// ids; unlike AckAlarm it writes no trace of the acknowledgment parameters.
        /// </summary>
        public bool AckAlarms(
            string controlLocator,
            System.Collections.ArrayList alarmIds,
            string comment,
            string ackUserIdentification,
            string ackNodeInfo
        ) {
            if (MAApp.ReadOnlyConnection) {
                MADiagnostics
                    .LogTrace(DiagnosticsResources.AlarmAck_ErrorAckReadonly);
                return false;
            }

            if (string.IsNullOrEmpty(controlLocator)) {
                MADiagnostics.LogTrace(
                    DiagnosticsResources.AlarmAck_ErrorLocatorNotSet
                );
                return false;
            }

            Model.GraphicElement ge = GetGraphicElement(
                this,
                controlLocator,
                null
            );

            if (ge == null) {
                MADiagnostics.LogTrace(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        DiagnosticsResources.AlarmAck_ErrorCannotFindControlByLocator,
                        controlLocator
                    )
                );
                return false;
            }

            AlarmControlRenderer alRender = (ge.GetRenderElement as AlarmControlRenderer);

            if (alRender == null) {
                MADiagnostics.LogTrace(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        DiagnosticsResources.AlarmAck_ErrorNoAlarmRenderer,
                        ge.HierarchicalNameRelativeToHostingSymbol
                    )
                );
                return false;
            }

            try {
                string nodeName;
                string domainName;

                GetNodeAndDomain(
                    ackNodeInfo,
                    out domainName,
                    out nodeName
                );
                string aliasIdentification = MAApp.ClientUserName;
                domainName = MAApp.ClientDomainName;
                domainName = String.IsNullOrEmpty(domainName)
                    ? System.Environment.UserDomainName
                    : domainName;
                ackUserIdentification = aliasIdentification;

                // Each ArrayList entry is converted with ToString, so numeric ids become their
                // text; a null entry throws, which the catch logs while the method still returns
                // true.
                string[] alarmIdsArray = new string[alarmIds.Count];

                for (int i = 0; i < alarmIds.Count; i++) {
                    alarmIdsArray[i] = alarmIds[i].ToString();
                }

                alRender.AckAlarm(
                    alarmIdsArray,
                    comment,
                    aliasIdentification,
                    nodeName,
                    domainName,
                    ackUserIdentification
                );
            } catch (Exception e) {
                HandleException(e);
            }

            return true;
        }

        #endregion

        #region IMAContainer interface

        /// <summary>
        /// Hands the write to the sync timer through Dispatch, where InternalWriteExpressionData
        /// parses the locator and writes. An exception on this path gives a failed result with the
        /// message fail.
        /// </summary>
        public WriteOperationResult WriteData(string locator, ExpressionData dataToWrite) {
            try {
                MAApp
                    .ConsoleWriteLine(() => 
                        "write value:" +
                        locator +
                        " value:" +
                        dataToWrite.Value
                    );

                bool ret = true;
                Dispatch(
                    () =>
                    ret = InternalWriteExpressionData(locator, dataToWrite),
                    DispatcherCancellationTokenSource
                );

                string message = ret
                    ? "success"
                    : "fail";

                return new WriteOperationResult(ret, message);
            } catch (Exception e) {
                HandleException(e);
                return new WriteOperationResult(
                    false,
                    "fail"
                );
            }
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Polls on a one-shot Timer that re-arms itself: the first check comes 500 ms after the
        /// call, and each check either stops (container disposing or more than 3000 ms elapsed),
        /// succeeds, or re-arms for another 500 ms. On success the timer is disposed and the
        /// element's transitory status set to good; after the time limit the status is left as it
        /// was.
        /// </summary>
        private static
            void StartTransitoryTimer(
                MADisplayContainer container,
                Animator.Animation animation,
                ElleLix.Client.Scripting.TriggerType type
            ) {
            // A status read that throws is logged and counted as not good, so polling continues
            // until the time limit.
            Func<Animator.Animation, bool> checkFunction =
                anim =>
                {
                    try {
                        int status = anim.RollupStatus();
                        bool returnValue = false;
                        if (StatusSettingsManager.IsStatusGood(status)) {
                            returnValue = true;
                        }

                        return returnValue;
                    } catch (Exception e) {
                        HandleException(e);
                        return false;
                    }
                };

            DateTime startTime = DateTime.Now;
            Timer checkTimer = null;
            // checkTimer is captured by the callback so the callback can stop and dispose its own
            // timer; each stop sets it to null so later tests see it gone.
            checkTimer = new Timer(
                obj =>
                {
                    // Disposal of the container ends polling at once, without touching the
                    // element.
                    if (container.isDisposing || DateTime.Now.Subtract(startTime).TotalMilliseconds >
                        TransitoryStatusCheckMaxDuration) {
                        if (checkTimer != null) {
                            checkTimer.Change(
                                Timeout.Infinite,
                                Timeout.Infinite
                            );
                            checkTimer.Dispose();
                            checkTimer = null;
                        }
                    } else if (checkFunction(animation)) {
                        MADiagnostics
                            .LogTrace(
                                "[CallbackStatusCheck] Check status done by event type: " +
                                type + ". Will update Status element."
                            );

                        if (checkTimer != null) {
                            checkTimer.Change(
                                Timeout.Infinite,
                                Timeout.Infinite
                            );
                            checkTimer.Dispose();
                            checkTimer = null;
                        }

                        try {
                            animation
                                .GraphicElement
                                .SetTransitoryStatus(
                                    RuntimeDataSupport.StatusHelper.StatusGood
                                );
                        } catch (Exception e) {
                            HandleException(e);
                        }
                    } else if (checkTimer != null) {
                        checkTimer.Change(
                            TransitoryStatusCheckInterval,
                            Timeout.Infinite
                        );
                    }
                },
                null,
                TransitoryStatusCheckInterval,
                Timeout.Infinite
            );
        }

        /// <summary>
        /// Checks, and for some types rewrites, dataToWrite.Value in place before CreateVTS
        /// converts it. The checks apply only when the expression belongs to a user input
        /// animation; with none the value passes unchanged. Returning false makes
        /// InternalWriteExpressionData refuse the write.
        /// </summary>
        private static
            bool TransformValue(
                Animator.Animation userInputAnimation,
                ExpressionData dataToWrite,
                RuntimeDataSupport.Expression expr
            ) {
            if (userInputAnimation != null) {
                // A BIT animation writing a String expression maps exactly "1" to "true" and any
                // other text, "0" and "true" included, to "false".
                if (userInputAnimation.DataType == Common.AnimationDataType.BIT &&
                    expr.ExpressionValue.DataType ==
                    RuntimeDataSupport.DataType.String) {
                    dataToWrite.Value = dataToWrite.Value ==
                                        "1"
                        ? "true"
                        : "false";
                } else if (expr.ExpressionValue.DataType ==
                           RuntimeDataSupport.DataType.Boolean) {
                    // Boolean targets accept bool text or numbers: "True" becomes "true", "2.5"
                    // becomes "true", "0" becomes "false"; text that is neither is refused.
                    bool boolValue;
                    if (bool.TryParse(dataToWrite.Value, out boolValue)) {
                        dataToWrite.Value = boolValue
                            ? "true"
                            : "false";
                    } else {
                        double doubleValue;
                        if (double.TryParse(dataToWrite.Value, out doubleValue)) {
                            dataToWrite.Value = doubleValue != 0
                                ? "true"
                                : "false";
                        } else {
                            return false;
                        }
                    }
                } else if (expr.ExpressionValue.DataType ==
                           RuntimeDataSupport.DataType.Real) {
                    // Real and Float values are only validated, never rewritten. Edge clients send
                    // invariant text parsed with NumberStyles.Any, so "1,234.5" passes there;
                    // other clients are parsed in the current culture with default styles.
                    double dblVal;
                    if (MAApp.IsEdgeClient) {
                        if (!double.TryParse(dataToWrite.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out dblVal))
                            return false;

                    } else {
                        if (!double.TryParse(dataToWrite.Value, out dblVal))
                            return false;
                    }
                }
                else if (expr.ExpressionValue.DataType ==
                            RuntimeDataSupport.DataType.Float)
                {
                    float floatVal;
                    if (MAApp.IsEdgeClient)
                    {
                        if (!float.TryParse(dataToWrite.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out floatVal))
                            return false;

                    }
                    else
                    {
                        if (!float.TryParse(dataToWrite.Value, out floatVal))
                            return false;
                    }
                } else if (expr.ExpressionValue.DataType ==
                           RuntimeDataSupport.DataType.Int64) {
                    // Int64 accepts only plain integer text in the current culture; "12.0" is
                    // refused.
                    long int64Val;
                    if (!long.TryParse(dataToWrite.Value, out int64Val))
                        return false;
                }
                else if (expr.ExpressionValue.DataType == RuntimeDataSupport.DataType.Time)
                {
                    // Time values must be numbers inside the Int32 range: "3000000000" parses as a
                    // double but is refused.
                    double dblVal;
                    if (!double.TryParse(dataToWrite.Value, out dblVal))
                        return false;

                    if (dblVal > Int32.MaxValue ||
                        dblVal < Int32.MinValue)
                        return false;
                }
            }

            // Every data type without a case above, DateTime and Int among them, passes unchecked.
            return true;
        }

        /// <summary>
        /// Used after a successful write: the owning animation is marked pending with
        /// UpdateItemPendingStatus(true), refreshed from its subscription and applied to its
        /// element. Returns null when the expression has no owning animation or the refresh throws.
        /// </summary>
        private static Animator.Animation
            UpdateAnimationByExpression(RuntimeDataSupport.Expression expression) {
            if (expression == null)
                return null;

            Animator.Animation animation = expression.GetNotifyableItem() as
                Animator.Animation;
            if (animation == null)
                return null;

            try {
                animation.UpdateItemPendingStatus(true);
                animation.UpdateAnimationForSubscription();
                animation.Apply();
                return animation;
            } catch (Exception e) {
                HandleException(e);
                return null;
            }
        }

        /// <summary>
        /// Parses node info written as DOMAIN\node: PLANT\HMI01 gives domain PLANT and node HMI01,
        /// a bare HMI01 gives the process user's domain and HMI01, and a\b\c keeps only a and b.
        /// Both outputs are empty for null or empty input.
        /// </summary>
        private static
            void GetNodeAndDomain(
                string nodeInfo,
                out string domain,
                out string nodeName
            ) {
            if (String.IsNullOrEmpty(nodeInfo)) {
                domain = String.Empty;
                nodeName = String.Empty;
                return;
            }

            // split domain and node name
            string[] splitInfo = nodeInfo.Split('\\');
            if (splitInfo.Length >= 2) {
                domain = splitInfo[0].Trim();
                nodeName = splitInfo[1].Trim();
            } else {
                domain = System.Environment.UserDomainName;
                nodeName = splitInfo[0].Trim();
            }
        }

        #endregion

        #region IMAContainer interface

        /// <summary>
        /// Raised at the end of Start on the thread that called Start; a throwing handler is logged
        /// and does not fail Start.
        /// </summary>
        public event EventHandler OnDisplayContainerStarted;

        /// <summary>
        /// For client to load MA with a specific symbol
        /// </summary>
        /// <param name="instance">for future use</param>
        /// <param name="symbol">symbol</param>
        public void Load(string instance, string symbol) {
            // Same as the four-argument overload with no owning object and no custom properties.
            Load(instance, symbol, null, null);
        }

        /// <summary>
        /// For client to load MA with a specific symbol
        /// </summary>
        /// <param name="instance">for future use</param>
        /// <param name="symbol">symbol</param>
        /// <param name="owningObject">object that want to load in</param>
        public void Load(
            string instance,
            string symbol,
            string owningObject,
            Collection<CustomPropertyData> customProperties
        ) {
            // Holds executionLock for the whole load, so Subscribe, SetSubscriptionCallback and
            // OnDispose wait until the file is loaded; a container already disposing returns
            // without loading.
            lock (executionLock) {
                string loadFileName;

                if (isDisposing)
                    return;

                GalaxyName = MAApp.AppSettingsRepositoryName;

                // A static script option, so setting it here affects every script in the process,
                // not only this display.
                ElleLix.Scripting.ScriptOptions.AllowZeroIndexArray = true;
                HistorianSubscriptionProvider = null;

                // Resolved from the host's dependency resolver; the as-cast leaves it null when
                // the service is missing or of another type.
                UserAuthentication =
                    Client
                        .HostConfig
                        .HostConfiguration
                        .DependencyResolver
                        .GetService(
                            typeof (Client.HostContracts.IUserLogOnOperations)
                        ) as
                        Client
                        .HostContracts
                        .IUserLogOnOperations;

                ReferenceValidator = RuntimeDataSupport.ReferenceValidator.Instance;

                if (!string.IsNullOrEmpty(symbol)) {
                    // Stored for InitializeCPData, which applies the values during Start; with an
                    // empty symbol the previously stored list stays.
                    this.customProperties = customProperties;

                    MADiagnostics
                        .LogTrace(
                            string.Format(
                                CultureInfo.CurrentCulture,
                                DiagnosticsResources
                                    .Runtime_StartToLoad,
                                instance,
                                symbol
                            )
                        );

                    // We need get the defining symbol name when load the symbol
                    // since some symbol have different graphic name with symbol name
                    SymbolsMetadata.SymbolMetadata symbolMeta =
                        SymbolsMetadata.SymbolMetadataCache
                            .GetSymbolMetadata(symbol);
                    if (symbolMeta != null &&
                        !string.IsNullOrEmpty(symbolMeta.DefiningSymbolName)) {
                        symbol = symbolMeta.DefiningSymbolName;
                    } else {
                        // if no symbol meta found try again by clearing the file path
                        symbol = MACommon.MAApp.GetDisplayFileName(symbol);

                        symbolMeta = SymbolsMetadata.SymbolMetadataCache
                            .GetSymbolMetadata(symbol);
                        // If this second lookup also misses, the reduced name from
                        // GetDisplayFileName is what gets loaded.
                        if (symbolMeta != null &&
                            !string.IsNullOrEmpty(
                                symbolMeta.DefiningSymbolName
                            )) {
                            symbol =
                                symbolMeta.DefiningSymbolName;
                        }
                    }

                    // The file opened through the graphic cache manager is the resolved symbol
                    // name with the display file extension appended.
                    loadFileName = symbol + ".aaDisp";

                    // Precedence for OwningObject: the explicit owning object, then the instance;
                    // with both empty the value already set on the container is kept.
                    if (!string.IsNullOrEmpty(owningObject))
                        OwningObject = owningObject;
                    else if (!string.IsNullOrEmpty(instance))
                        OwningObject = instance;

                    if (!String.IsNullOrEmpty(OwningObject)) {
                        string instanceName;
                        string symbolName;
                        string id;

                        // The symbol reference name is built in the format instance.symbolname
                        // to get the element's correct hierarchical path.
                        MAApp
                            .SplitInstanceAndSymbol(
                                symbol,
                                out instanceName,
                                out symbolName,
                                out id
                            );

                        // Only the id part from SplitInstanceAndSymbol is used: for owning object
                        // Tank1 the reference is Tank1, a dot and that id, normalized by
                        // GetSymbolReferenceName.
                        string tempSymbolReferenceString =
                            OwningObject + "." + id;

                        SymbolReferenceName =
                            MAExporter
                                .ElementGeometryExtension
                                .GetSymbolReferenceName(
                                    tempSymbolReferenceString
                                );
                    } else
                        SymbolReferenceName = symbol;
                    // Wraps the current LayoutHelper so closing displays are reported: each
                    // DisplayClosing event becomes a hide notification to the subscriber through
                    // WrapperOnHideSymbolCallback.
                    var proxy = new LayoutHelperProxy(this, LayoutHelper);
                    LayoutHelper = proxy;
                    proxy.DisplayClosing +=
                        (_, e) => WrapperOnHideSymbolCallback(e.Info);
                } else {
                    // No symbol: the container loads the task display instead, marked by the
                    // single-dot reference name that ProcessDirtyAndSetFlag checks.
                    SymbolReferenceName = EmptySymbolReferenceName;
                    loadFileName = MobileAccessTaskName + ".aaDisp";
                    try
                    {
                        // Such a container no longer routes script actions to Dispatch; removing a
                        // handler that is not attached does not throw, and any other exception is
                        // ignored.
                        SyncScriptExecuted -=
                        DisplayContainerIn_SyncScriptExecuted;
                    }
                    catch
                    {

                    }
                }

                if (!string.IsNullOrEmpty(loadFileName))
                    Load(loadFileName);
            }
        }

        /// <summary>
        /// Finishes what Load began and must follow it: property notifications are attached, then
        /// InternalFinishLoad applies custom properties, replays queued first values and starts
        /// data and scripting in the background, and finally OnDisplayContainerStarted fires. Start
        /// returns before those background tasks complete.
        /// </summary>
        public void Start() {
            SubscribeProperties();

            lock (executionLock) {
                if (isDisposing)
                    return;
            }

            InternalFinishLoad();

            MADiagnostics.LogTrace(
                string.Format(
                    CultureInfo.CurrentCulture,
                    DiagnosticsResources.Runtime_FinishCallStart,
                    SymbolReferenceName ?? string.Empty
                )
            );

            if (OnDisplayContainerStarted != null) {
                try {
                    OnDisplayContainerStarted(this, new EventArgs());
                } catch (Exception e) {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// Sets the client callback that every notification path requires; ReadData, Subscribe,
        /// ExecuteAnimation and InternalSubscribeReference do nothing useful while it is null, so
        /// this call belongs before them.
        /// </summary>
        public void SetSubscriptionCallback(IMADataChange clientSubscriber) {
            lock (executionLock) {
                if (isDisposing)
                    return;

                try {
                    subscriber = clientSubscriber;

                    // ShowDisplayCallback is static and shared, so each call replaces it for every
                    // container; the lambda therefore finds its target from the graphicContainer
                    // argument instead of capturing this container.
                    ScriptLibrary.ScriptLibrary.ShowDisplayCallback =
                        (graphicContainer, graphicElement, displayInfo, validateParameters, triggerType) =>
                        {
                            // The requesting container itself receives the show request when it is
                            // an MADisplayContainer with a subscriber.
                            MADisplayContainer container = graphicContainer as MADisplayContainer;

                            if (container != null && container.subscriber != null) {
                                try {
                                    DisplayInfo info = new DisplayInfo(displayInfo, graphicContainer);
                                    container.WrapperOnShowSymbolCallback(info);
                                } catch (Exception e) {
                                    MADiagnostics
                                        .LogTrace(
                                            string.Format(
                                                CultureInfo.CurrentCulture,
                                                DiagnosticsResources.FailedToCallOnShow,
                                                e.StackTrace
                                            )
                                        );
                                }
                            } else {
                                // Otherwise the request goes to the root container, which covers
                                // requests raised inside nested symbol containers; with neither,
                                // the request is only logged.
                                MADisplayContainer rootContainer =
                                    graphicContainer.RootContainer as MADisplayContainer;

                                if (rootContainer != null && rootContainer.subscriber != null) {
                                    try {
                                        DisplayInfo info = new DisplayInfo(displayInfo, graphicContainer);
                                        rootContainer.WrapperOnShowSymbolCallback(info);
                                    } catch (Exception e) {
                                        MADiagnostics
                                            .LogTrace(
                                                string.Format(
                                                    CultureInfo.CurrentCulture,
                                                    DiagnosticsResources.FailedToCallOnShow,
                                                    e.StackTrace
                                                )
                                            );
                                    }
                                } else {
                                    MADiagnostics.LogTrace(
                                        DiagnosticsResources.FaliedToSetClientSubscriber
                                    );
                                }
                            }
                        };
                } catch (Exception e) {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// The result is true on every path, including disposal, a missing subscriber, an
        /// unresolved locator and exceptions; failures show only in the log. Expression-form
        /// locators are attached to one expression, any other locator is handled as a reference.
        /// </summary>
        public bool Subscribe(string locator) {
            lock (executionLock) {
                if (isDisposing)
                    return true;

                try {
                    MAApp
                        .ConsoleWriteLine(() =>
                            "start to subscribe expression:" + locator
                        );

                    if (subscriber == null) {
                        MADiagnostics.LogTrace(
                            DiagnosticsResources.SubscriberIsNull
                        );
                        return true;
                    }

                    // For example "s:[1,3],i:[4,7]" gives element path 1 then 3 and expression
                    // index 7.
                    MatchCollection matches = exprRegex.Matches(locator);

                    if (matches.Count > 0) {
                        Queue<string> indexes = new Queue<string>(
                            matches[0].Groups[1].Value.Split(new[] {','})
                        );
                        string exprIndex = matches[0].Groups[3].Value;

                        AttachNotification(
                            this,
                            indexes,
                            exprIndex,
                            locator
                        );
                        return true;
                    }

                    InternalSubscribeReference(locator);
                    return true;
                } catch (Exception e) {
                    HandleException(e);
                    return true;
                }
            }
        }

        /// <summary>
        /// Runs under executionLock and not after disposal; a failure while walking the tree is
        /// logged and leaves the remaining properties unattached.
        /// </summary>
        private void SubscribeProperties() {
            lock (executionLock) {
                if (isDisposing)
                    return;

                try {
                    AttachNotificationToProperty(this);
                } catch (Exception e) {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// Writes MAApp.LocalId as the value of the $Language reference and keeps the reference in
        /// languageReference; any failure is logged.
        /// </summary>
        private void SubscribeToLanguage() {
            try {
                RuntimeDataSupport.DataValue languageValue =
                    new RuntimeDataSupport.DataValue(MAApp.LocalId);

                languageReference = GetExternalReference(
                    "intouch:$Language",
                    null
                );

                if (languageReference != null) {
                    languageReference.SetVTS(
                        new RuntimeDataSupport.VTS {
                            ValueInternal = languageValue
                        }
                    );
                }
            } catch (Exception e) {
                HandleException(e);
            }
        }

        /// <summary>
        /// Called by every constructor but does its work once per process: the first call sets the
        /// shared script execution timeout to 5000 ms and later calls return at once.
        /// </summary>
        private static void InitialConfiguration() {
            if (isInitialized)
                return;

            isInitialized = true;
            Model.DisplayContainer.ScriptExecutionTimeout = WaitForStartScriptsDoneTimeout;
        }

        /// <summary>
        /// Registers the script references resolver once per process. The flag is set before the
        /// registration, so a failed registration is logged as a warning and not tried again. With
        /// no bin folder the path array holds a single null entry.
        /// </summary>
        private static void InitScriptResolver() {
            lock (scriptResolveLock) {
                if (isScriptResolveInit)
                    return;

                try {
                    isScriptResolveInit = true;

                    string viewAppPath = AppDomainsManager.MainProxy.ViewAppPath;
                    string binFolder = AppDomainsManager.MainProxy.ElleLixBinFolder;

                    MAInTouchSupport.ScriptReferencesResolver
                        .RegisterScriptResolver(
                            viewAppPath,
                            new string[] {
                                !string.IsNullOrEmpty(binFolder)
                                    ? binFolder
                                    : null
                            }
                        );
                } catch (Exception e) {
                    MADiagnostics.LogWarning(
                        string.Format(
                            CultureInfo.CurrentCulture,
                            "[MADisplayContainer] Fail to initialize Script Resolver, this should impact setting custom properties values from web portal. Error Message: {0}",
                            e.Message
                        )
                    );
                    MADiagnostics.LogTrace(e.StackTrace);
                }
            }
        }

        /// <summary>
        /// Loads synchronously on the calling thread and writes the finish trace on every path,
        /// because InternalLoad logs its own failures instead of throwing.
        /// </summary>
        protected void Load(string fileName) {
            // LoadSymbol file
            InternalLoad(fileName);

            MADiagnostics.LogTrace(
                string.Format(
                    CultureInfo.CurrentCulture,
                    DiagnosticsResources.Runtime_FinishLoad,
                    fileName
                )
            );
        }

        /// <summary>
        /// Loads the file through the given graphic cache manager.
        /// </summary>
        /// <param name="graphicCacheManager"></param>
        /// <param name="fileName"></param>
        protected virtual
            void ContainerLoad(
                Common.IGraphicCacheManager graphicCacheManager,
                string fileName
            ) {
            // With valid security info the base load receives the id from GetUserSessionId, the
            // same id that keyed the session connection opened in OnSetLogOnInfo; otherwise the
            // plain overload is used.
            if (HasValidSecurityInfo()) {
                base.Load(graphicCacheManager, fileName, GetUserSessionId());
            } else {
                base.Load(graphicCacheManager, fileName);
            }
        }

        /// <summary>
        /// Can be called from a background thread in an attempt to
        /// load the symbol as early as possible.
        /// </summary>
        private void InternalLoad(string fileName) {
            // Order matters: the base load builds the element tables, AddElementRender then gives
            // every element, including those in groups and nested symbols, a renderer, and the
            // language value is written last when the product code matches. Any exception is
            // logged and leaves the container partly loaded.
            try {
                MADiagnostics.LogTrace(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        DiagnosticsResources.Runtime_StartLoadingFile,
                        fileName
                    )
                );

                // for hosted scenario, we need recreate cache manager.
                Common.IGraphicCacheManager graphicCacheManager =
                    Controller.GraphicCacheManager.GetInstance(
                        Client.ContentHost.Impl.ContentHost.Instance
                    );

                ContainerLoad(graphicCacheManager, fileName);

                AddElementRender(this);

                if (
                    MAApp.AigProductCode
                        .Equals(
                            "InTouch",
                            StringComparison.OrdinalIgnoreCase
                        )) {
                    SubscribeToLanguage();
                }
            } catch (Exception ex) {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Must be called from UI thread.
        /// It finishes the load process including
        /// firing off an animation update and starting
        /// all the scripting.
        /// </summary>
        private void InternalFinishLoad() {
            // Under executionLock: PostLoad, custom property values, then the replay of
            // dirtyExpressions with the availability check skipped, so value display and user
            // input elements get a first value even before data arrives. Outside the lock two
            // tasks start, one for data and scripting, one for string overrides; both are skipped
            // if the render token is cancelled before they start, and nothing orders them against
            // each other.
            try {
                lock (executionLock) {
                    if (isDisposing)
                        return;

                    try {
                        PostLoad();

                        InitializeCPData();

                        // notify initial values of expressions collected before finish load
                        foreach (KeyValuePair<string, RuntimeDataSupport.Expression> pair in dirtyExpressions) {
                            // Each replayed entry has its own try, so one failing expression does
                            // not stop the rest.
                            try {
                                ProcessExpressionChanged(
                                    pair.Key,
                                    pair.Value,
                                    true
                                );
                            } catch (Exception ex2) {
                                HandleException(ex2);
                            }
                        }
                    } catch (Exception ex) {
                        // no need to throw anything back here...
                        HandleException(ex);
                    }
                }

                Task.Factory.StartNew(
                    () =>
                    {
                        // Rechecks disposal on the worker thread, since Dispose may have begun
                        // after the task was queued.
                        lock (executionLock) {
                            if (isDisposing)
                                return;
                        }

                        try {
                            StartDataAndScripting(null);
                        } catch (Exception ex) {
                            MADiagnostics.LogTrace(ex.Message);
                            MADiagnostics.LogTrace(ex.StackTrace);
                        }
                    },
                    renderCancellationToken.Token
                );

                Task.Factory.StartNew(
                    () =>
                    {
                        ProcessDirtyAndSetFlag();
                    },
                    renderCancellationToken.Token
                );
            } catch (Exception e) {
                // Failures after disposal has begun are not logged.
                if (isDisposing)
                    return;

                HandleException(e);
            }

            MADiagnostics.LogTrace(
                string.Format(
                    CultureInfo.CurrentCulture,
                    DiagnosticsResources.Runtime_InternalFinishLoad,
                    SymbolReferenceName ?? string.Empty
                )
            );
        }


        /// <summary>
        /// Applies localized string overrides through SwitchLocale(null); if that throws, the error
        /// is logged and ApplyStringOverrideForAll applies the overrides instead. Containers loaded
        /// without a symbol skip this, and so does a disposing one.
        /// </summary>
        private void ProcessDirtyAndSetFlag() {
            var emptySymbol = string.Equals(
                SymbolReferenceName,
                EmptySymbolReferenceName,
                StringComparison.OrdinalIgnoreCase
            );

            lock (executionLock) {
                if (isDisposing) {
                    return;
                }

                if (!emptySymbol) {
                    try {
                        // utilize existing code to apply string overrides.
                        SwitchLocale(null);
                    } catch (Exception excp) {
                        MADiagnostics.LogTrace(
                            string.Format(
                                CultureInfo.CurrentCulture,
                                DiagnosticsResources
                                    .Runtime_ErrorInSwitchLocale,
                                excp.Message
                            )
                        );
                        MADiagnostics.LogTrace(excp.StackTrace);
                        MAExporter.ElementGeometryExtension
                            .ApplyStringOverrideForAll(
                                this,
                                null
                            );
                    }
                }
            }
        }

        /// <summary>
        /// In this class every call to the subscriber goes through a Wrapper method. Each drops the
        /// call once disposal has started or while no subscriber is set, and this one and the next
        /// two swallow every exception, so a failing client cannot break the notification path that
        /// called them.
        /// </summary>
        internal void WrapperOnPropertyDataChange(PropertyData data) {
            try {
                if (isDisposing)
                    return;

                if (subscriber != null)
                    subscriber.OnPropertyDataChange(data);
            }

            catch {
            }
        }

        internal void WrapperOnExpressionDataChange(ExpressionData data) {
            try {
                if (isDisposing)
                    return;

                if (subscriber != null)
                    subscriber.OnExpressionDataChange(data);
            }

            catch {
            }
        }

        internal void WrapperOnAlarmDataChange(ElleLixAlarmData data) {
            try {
                if (isDisposing)
                    return;

                if (subscriber != null)
                    subscriber.OnArchestAAlarmDataChange(data);
            }

            catch {
            }
        }

        /// <summary>
        /// Forwards a show request only with a non-empty symbol name other than window! in any
        /// case; failures are logged with their stack trace rather than swallowed silently.
        /// </summary>
        internal
            void WrapperOnShowSymbolCallback(
                DisplayInfo info
            ) {
            try {
                if (isDisposing)
                    return;

                if (subscriber != null &&
                    info != null &&
                    !string.IsNullOrEmpty(info.SymbolName) &&
                    !"window!".Equals(
                        info.SymbolName,
                        StringComparison.OrdinalIgnoreCase
                    )) {
                    subscriber.OnShowSymbolCallback(info);
                }
            } catch (Exception e) {
                MADiagnostics
                    .LogTrace(
                        string.Format(
                            CultureInfo.CurrentCulture,
                            DiagnosticsResources.FailedToCallOnShow,
                            e.StackTrace
                        )
                    );
            }
        }

        /// <summary>
        /// Hide requests are forwarded without filtering; failures are logged under the same
        /// show-failure message resource.
        /// </summary>
        internal
            void WrapperOnHideSymbolCallback(
                HideSymbolInfo info
            ) {
            try {
                if (isDisposing)
                    return;

                if (subscriber != null) {
                    subscriber.OnHideSymbolCallback(info);
                }
            } catch (Exception e) {
                MADiagnostics
                    .LogTrace(
                        string.Format(
                            CultureInfo.CurrentCulture,
                            DiagnosticsResources.FailedToCallOnShow,
                            e.StackTrace
                        )
                    );
            }
        }

        /// <summary>
        /// Property notifications reach the client only for STARTANGLE and SWEEPANGLE and only with
        /// an available VTS. The value is formatted by the reference's data type, and for either
        /// angle it is replaced by the start and sweep pair so both angles arrive together.
        /// </summary>
        private void ProcessPropertyChanged(
            string locator,
            Model.ElementPropertyReference prop
        ) {
            MAApp
                .ConsoleWriteLine(() =>
                    "\r\n[Start] Property changed:" +
                    locator +
                    " value:" +
                    prop.ReferenceVTS.Value.ValueAsString
                );

            if (!IsAvaliableVTS(prop.ReferenceVTS)) {
                MAApp.ConsoleWriteLine(() => "property: " +
                                             locator +
                                             " VTS is not avaliable, skipped."
                );
                return;
            }

            string propertyName = GetFixedPropertyName(prop);
            // Names are compared ignoring case in the current culture; a reference that is not of
            // Property type has a null name and is skipped here.
            if (!SupportProperties.Contains(
                propertyName,
                StringComparer.CurrentCultureIgnoreCase
            )) {
                MAApp.ConsoleWriteLine(() => "property: " +
                                             locator +
                                             " is not supported, skipped."
                );
                return;
            }

            string valueStr = GetValueString(
                prop.ReferenceVTS,
                prop.ReferenceDataType
            );

            PropertyData propData = new PropertyData(
                locator,
                prop,
                valueStr
            );

            // !Attention, special logic to combine start and sweep angle.
            if (string.Equals(
                    propertyName,
                    StartAnglePropName,
                    StringComparison.CurrentCultureIgnoreCase
                ) ||
                string.Equals(
                    propertyName,
                    SweepAnglePropName,
                    StringComparison.CurrentCultureIgnoreCase
                )) {
                // Modifiy start and sweep angle as a pair.
                propData.Value = GetStartSweepAngleValue(prop);
                // The pair is sent as String; with StartAngle 30 and SweepAngle 90, a StartAngle
                // change sends "30,90" and a SweepAngle change sends "90,30".
                propData.IwsDataType = IwsDataType.String;
            }

            MAApp
                .ConsoleWriteLine(
                    () => string.Format(
                        CultureInfo.CurrentCulture,
                        "[Notify] Process Property with locator [{0}] value [{1}]",
                        propData.Locator,
                        propData.Value
                    )
                );

            WrapperOnPropertyDataChange(propData);
        }

        /// <summary>
        /// Turns one expression change into one client notification; a user input animation routed
        /// through CreateValueDisplayExpression may add a second. Steps: availability check unless
        /// replaying, skip Path animations, decide whether this is the animation's value
        /// expression, compute the display value, build the ExpressionData for the animation kind,
        /// forward it. A null display value or null data ends the call with only a console note.
        /// </summary>
        private
            void ProcessExpressionChanged(
                string locator,
                RuntimeDataSupport.Expression expression,
                bool ignoreCheckAvaliable = false
            ) {
            MAApp
                .ConsoleWriteLine(() =>
                    "\r\n[Start] Expression changed:" +
                    locator +
                    " value:" +
                    expression.ExpressionValue.ValueAsString
                );

            if (!ignoreCheckAvaliable && !IsAvaliableVTS(expression.ExpressionVTS)) {
                MAApp
                    .ConsoleWriteLine(() =>
                        "Expression: " +
                        locator +
                        " VTS is not avaliable, skipped."
                    );
                return;
            }

            Animator.Animation animation = expression.GetNotifyableItem() as
                Animator.Animation;

            // ignore unrelated animation, such as animation has path input but has no path.
            if (animation != null &&
                IgnoreAnimationTypes.Contains(animation.Type)) {
                MAApp
                    .ConsoleWriteLine(() =>
                            "Expression: " + locator +
                            " related animation type will be ignored."
                    );
                return;
            }

            // Value expression means this expression is the first entry of the owning animation's
            // ExpressionList; the formatting below depends on it.
            bool isValueExpression = IsValueExpression(locator, animation);

            // The value the client shows, not always the raw value: point animations give a
            // coordinate, text-bearing elements give formatted text.
            object fixedValue = GetFixedExpressionValue(
                expression,
                ignoreCheckAvaliable,
                isValueExpression
            );
            if (fixedValue == null) {
                MAApp
                    .ConsoleWriteLine(() =>
                        "Expression: " +
                        locator +
                        " will be skipped."
                    );
                return;
            }

            // If the expression is used by valuedisplay animation, then the data type should be forced to string.
            ExpressionData expData = CreateExpressionDataFromAnimation(
                locator,
                expression,
                animation,
                fixedValue,
                isValueExpression
            );

            if (expData == null) {
                MAApp
                    .ConsoleWriteLine(() =>
                            "Fail to create ExpressionData : " + locator +
                            " ."
                    );
                return;
            }

            MAApp.ConsoleWriteLine(() => "[Notify] Process Expression with locator [" +
                                         expData.Locator +
                                         "] value [" +
                                         expData.Value +
                                         "]"
            );
            WrapperOnExpressionDataChange(expData);
        }

        /// <summary>
        /// Custom property changes skip the animation handling: the value is formatted by its data
        /// type and sent as is, except that names containing CONFIGUREDPASSWORD in any case have
        /// the value replaced by the SqlDataproxy processor's GuidMapping answer before it is sent.
        /// </summary>
        private
            void ProcessCustomPropertyChanged(
                string locator,
                string propertyName,
                RuntimeDataSupport.Expression expression,
                bool ignoreCheckAvaliable = false
            ) {
            MAApp
                .ConsoleWriteLine(() =>
                    "\r\n[Start] Expression changed:" +
                    locator +
                    " value:" +
                    expression.ExpressionValue.ValueAsString
                );

            if (!ignoreCheckAvaliable && !IsAvaliableVTS(expression.ExpressionVTS)) {
                MAApp
                    .ConsoleWriteLine(() =>
                            "Expression: " + locator +
                            " VTS is not avaliable, skipped."
                    );
                return;
            }

            string value = GetValueString(
                expression.ExpressionValue
            );

            if (propertyName.ToUpper(
                MAApp.EnglishCulture
            ).Contains("CONFIGUREDPASSWORD"))
            {
                value = MAApp.MARequestProcessor
                    .GetProcessor("SqlDataproxy")
                    .CustomizedRequest("GuidMapping", value);
            } 

            ExpressionData expData = new ExpressionData(locator, expression, value);
            
            MAApp
                .ConsoleWriteLine(() =>
                        "[Notify] Process Expression with locator [" +
                        expData.Locator + "] value [" +
                        expData.Value + "]"
                );

            WrapperOnExpressionDataChange(expData);
        }

        /// <summary>
        /// fixedValue is first turned into text with GetValueString, so a double 1.5 becomes "1.5"
        /// in MAApp.EnglishCulture. The first matching kind wins: value display animation, trend
        /// pen animation, calendar or date-time picker element, custom animation on a trend client
        /// element, otherwise a plain ExpressionData.
        /// </summary>
        private ExpressionData CreateExpressionDataFromAnimation(
            string locator,
            RuntimeDataSupport.Expression expression,
            Animator.Animation animation,
            object fixedValue,
            bool isValueExpression
        ) {
            fixedValue = fixedValue != null
                ? GetValueString(fixedValue)
                : string.Empty;
            ExpressionData expData;

            if (animation is Animator.ValueDisplayAnimation) {
                expData = CreateValueDisplayExpression(
                    locator,
                    expression,
                    animation,
                    fixedValue,
                    isValueExpression
                );
            } else if (animation is Animator.TrendPenAnimation) {
                expData = CreateTrendPenExpression(
                    locator,
                    expression,
                    animation,
                    fixedValue
                );
            } else if (animation != null &&
                       (animation.GraphicElement is
                           Model.CalendarElement ||
                        animation.GraphicElement is
                            Model.DateTimePickerElement)) {
                expData = CreateWccExpression(
                    locator,
                    expression,
                    fixedValue
                );
            }
            // TrendClientElement values come through a CustomAnimation.
            else if (animation is Animator.CustomAnimation &&
                     animation.GraphicElement.GraphicType == Model.ElementType.TrendClientElement) {
                expData = CreateTrendClientExpression(
                    locator,
                    expression,
                    animation,
                    fixedValue
                );
            } else {
                expData = new ExpressionData(locator, expression, fixedValue);
            }

            return expData;
        }

        /// <summary>
        /// Returns the plain ExpressionData; as a side effect, every seventh expression position
        /// starting at 6 pushes its value to the trend renderer. The group number is index / 7:
        /// position 6 gives 0, 13 gives 1, 20 gives 2. Position -1, an expression not in the list,
        /// matches none.
        /// </summary>
        private static ExpressionData CreateTrendClientExpression(
            string locator,
            RuntimeDataSupport.Expression expression,
            Animator.Animation animation,
            object fixedValue
        ) {
            ExpressionData expData = new ExpressionData(
                locator,
                expression,
                fixedValue
            );

            int index = FindExpressionIndex(
                locator,
                animation
            );


            // TrendClient value Index is 6
            if (index == 6 || (index % 7) == 6)
            {
                int ValueNum = index / 7;
                TrendControlRender renderEle = animation.GraphicElement
                    .GetRenderElement as TrendControlRender;

                if (renderEle != null)
                {
                    renderEle
                        .NotifyTrendDataCollectionChange(
                            ValueNum,
                            GetValueString(fixedValue)
                        );
                }
            }
            

            return expData;
        }

        /// <summary>
        /// Sends the display text as String under the locator. For a BIT value expression the raw
        /// value decides the text instead: bool text keeps its value, a number maps non-zero to
        /// True ("0.0" gives False), and with neither the formatted text is kept, or the
        /// notification is dropped when that text is empty.
        /// </summary>
        private ExpressionData CreateValueDisplayExpression(
            string locator,
            RuntimeDataSupport.Expression expression,
            Animator.Animation animation,
            object fixedValue,
            bool isValueExpression
        ) {
            // convert to string
            ExpressionData expData = new ExpressionData(
                locator,
                fixedValue as string,
                expression.IsStatusGood,
                expression.Status,
                expression.ExpressionVTS.Timestamp,
                IwsDataType.String
            );

            string expressionValue = expression.ExpressionValue.ValueAsString;

            if (animation.DataType == Common.AnimationDataType.BIT && isValueExpression) {
                bool result;
                if (Boolean.TryParse(expressionValue, out result)) {
                    expData.Value = result
                        ? "True"
                        : "False";
                } else {
                    double dblValue;
                    if (double.TryParse(
                        expressionValue,
                        NumberStyles.Any,
                        CultureInfo.InvariantCulture,
                        out dblValue
                    )) {
                        expData.Value = (dblValue != 0)
                            ? "True"
                            : "False";
                    } else if (string.IsNullOrEmpty(expData.Value)) {
                        return null;
                    }
                }
            }

            // Write back user input data.
            if (animation is Animator.UserInputAnimation &&
                (animation.DataType == Common.AnimationDataType.FLOAT ||
                 animation.DataType == Common.AnimationDataType.DOUBLE ||
                 animation.DataType == Common.AnimationDataType.TEXTSTRING) &&
                isValueExpression) {
                // we need the original expression
                string originalLocator = exprIndexRegex.Replace(
                    locator,
                    "i:[4,-1]"
                );

                // User input animations also report the raw value under a locator whose expression
                // index is -1: "s:[2],i:[4,15]" becomes "s:[2],i:[4,-1]". Real values get a D
                // suffix (12.5 is sent as "12.5D"), dates go as text, other types as the
                // expression. This extra notification goes out before the primary data is
                // returned.
                MAApp
                    .ConsoleWriteLine(() =>
                            "[Notify] Process Expression with locator [" +
                            originalLocator +
                            "] value [" +
                            expression.ExpressionValue.ValueAsString +
                            "]"
                    );
                if (
                    expression.ExpressionValue.DataType ==
                    RuntimeDataSupport.DataType.Real) {
                    // for double we use D as suffix
                    WrapperOnExpressionDataChange(
                        new ExpressionData(
                            originalLocator,
                            expression.ExpressionValue.ValueAsString + "D",
                            expression.IsStatusGood,
                            expression.Status,
                            expression.ExpressionVTS.Timestamp,
                            IwsDataType.String
                        )
                    );
                } else if (expression.ExpressionValue.DataType ==
                           RuntimeDataSupport.DataType.Date ||
                           expression.ExpressionValue.DataType ==
                           RuntimeDataSupport.DataType.DateTime) {
                    WrapperOnExpressionDataChange(
                        new ExpressionData(
                            originalLocator,
                            expression.ExpressionValue.ValueAsString,
                            expression.IsStatusGood,
                            expression.Status,
                            expression.ExpressionVTS.Timestamp,
                            IwsDataType.String
                        )
                    );
                } else {
                    WrapperOnExpressionDataChange(
                        new ExpressionData(
                            originalLocator,
                            expression
                        )
                    );
                }
            }

            return expData;
        }

        /// <summary>
        /// Returns the plain ExpressionData. When the expression sits at position 1 or 4 of the
        /// animation's ExpressionList, the animation is reapplied to its element and the pen
        /// renderer is told its collection changed; other positions only notify the client.
        /// </summary>
        private static
            ExpressionData CreateTrendPenExpression(
                string locator,
                RuntimeDataSupport.Expression expression,
                Animator.Animation animation,
                object fixedValue
            ) {
            ExpressionData expData = new ExpressionData(
                locator,
                expression,
                fixedValue
            );
            // We need refresh rendering element when properties changed.
            TrendPenRenderer render = animation.GraphicElement
                .GetRenderElement as TrendPenRenderer;
            int index = FindExpressionIndex(
                locator,
                animation
            );
            if (index == 1 ||
                index == 4) {
                // We only update symbol when data source changed
                animation.UpdateGraphicElement(
                    animation.GraphicElement
                );
                render.NotifyTrendPenCollectionChange();
            }

            return expData;
        }

        /// <summary>
        /// DateTime data is relabeled String; the value already went through GetValueString, so the
        /// text itself stays as it is.
        /// </summary>
        private static
            ExpressionData CreateWccExpression(
                string locator,
                RuntimeDataSupport.Expression expression,
                object fixedValue
            ) {
            ExpressionData expData = new ExpressionData(
                locator,
                expression,
                fixedValue
            );

            // in FormattedText, date converted to string, no need for action
            if (expData.IwsDataType == IwsDataType.DateTime) {
                expData.IwsDataType = IwsDataType.String;
            }

            return expData;
        }


        /// <summary>
        /// Value display and user input animations need a first value on load; AttachNotification
        /// records their locators in dirtyExpressions, and InternalFinishLoad replays them.
        /// </summary>
        private static
            bool IsExpressionRequiresNotifyInitialValue(
                RuntimeDataSupport.Expression expression
            ) {
            IDataChange expressionParent = expression != null
                ? expression.GetNotifyableItem()
                : null;
            return expressionParent is Animator.ValueDisplayAnimation ||
                   expressionParent is Animator.UserInputAnimation;
        }

        /// <summary>
        /// double, float, DateTime, bool and int are formatted with MAApp.EnglishCulture so the
        /// text does not depend on the process culture; other types, long and decimal included, use
        /// their own ToString, which for numbers follows the current culture. null gives an empty
        /// string.
        /// </summary>
        internal static string GetValueString(object value) {
            if (value == null)
                return string.Empty;

            if (value is double)
                return ((double) value).ToString(
                    MAApp.EnglishCulture
                );

            if (value is float) {
                return ((float) value).ToString(
                    MAApp.EnglishCulture
                );
            }

            if (value is DateTime) {
                return ((DateTime) value).ToString(
                    MAApp.EnglishCulture
                );
            }

            if (value is bool) {
                return ((bool) value).ToString(
                    MAApp.EnglishCulture
                );
            }

            if (value is int) {
                return ((int) value).ToString(MAApp.EnglishCulture);
            }

            return value.ToString();
        }

        /// <summary>
        /// Otherwise numbers, dates and booleans are read as the declared type and formatted with
        /// MAApp.EnglishCulture; reference, string and unknown types return ValueAsString. A
        /// conversion that throws is logged and falls back to ValueAsString.
        /// </summary>
        internal
            static string GetValueString(
                Client.RuntimeData.Value value,
                RuntimeDataSupport.DataType type
            ) {
            if (value == null)
                return string.Empty;

            // Value is null, the data type may not correct, return as string
            if (value.IsEmpty)
                return value.ValueAsString;

            try {
                switch (type) {
                    case RuntimeDataSupport.DataType.Float:
                        return value.ValueAsFloat.ToString(
                            MAApp.EnglishCulture
                        );
                    case RuntimeDataSupport.DataType.Date:
                        return value.ValueAsDateTime.ToString(
                            MAApp.EnglishCulture
                        );
                    case RuntimeDataSupport.DataType.Real:
                        return value.ValueAsDouble.ToString(
                            MAApp.EnglishCulture
                        );
                    case RuntimeDataSupport.DataType.Int:
                    case RuntimeDataSupport.DataType.Int64:
                    case RuntimeDataSupport.DataType.Time:
                        return value.ValueAsInt32.ToString(
                            MAApp.EnglishCulture
                        );
                    case RuntimeDataSupport.DataType.Boolean:
                        bool boolReturnValue = value.ValueAsBool;

                        return boolReturnValue.ToString(
                            MAApp.EnglishCulture
                        );
                    case RuntimeDataSupport.DataType.ReferenceClass:
                    case RuntimeDataSupport.DataType.ReferenceProperty:
                    case RuntimeDataSupport.DataType.ReferenceExpression:
                    case RuntimeDataSupport.DataType.String:
                    default:
                        return value.ValueAsString;
                }
            } catch (Exception ex) {
                HandleException(ex);
                return value.ValueAsString;
            }
        }

        internal
            static string GetValueString(RuntimeDataSupport.DataValue value) {
            if (value == null)
                return string.Empty;

            return GetValueString(value, value.DataType);
        }

        internal
            static string GetValueString(
                RuntimeDataSupport.VTS vts,
                RuntimeDataSupport.DataType type
            ) {
            if (vts == null || vts.Value == null)
                return string.Empty;

            return GetValueString(vts.Value, type);
        }

        /// <summary>
        /// Prefers the element the property reference is bound to; only when that is null does it
        /// search the property's owning container, by locator or by the reference's dotted name.
        /// </summary>
        private
            Model.GraphicElement GetGraphicElement(
                string locator,
                Model.ElementPropertyReference property
            ) {
            if (property == null)
                return null;

            Model.GraphicElement ge = property.GetGraphicElement();

            if (ge != null)
                return ge;

            ge = GetGraphicElement(
                property.OwningContainer as Model.GraphicContainer,
                locator,
                property.ReferenceString
            );
            if (ge == null) {
                MAApp.ConsoleWriteLine(() =>
                    "[Runtime] Cannot find target element when try to fix value for Property: " +
                    property.ExternalReferenceString
                );
            }

            return ge;
        }

        /// <summary>
        /// An expression-form locator is walked from this container's element table, whatever
        /// container was passed; any other locator falls back to the dotted property name inside
        /// the given container.
        /// </summary>
        private
            Model.GraphicElement GetGraphicElement(
                Model.GraphicContainer container,
                string locator,
                string propertyReferenceString
            ) {
            if (!string.IsNullOrEmpty(locator)) {
                MatchCollection matches = exprRegex.Matches(locator);

                if (matches.Count > 0) {
                    Queue<string> indexes = new Queue<string>(
                        matches[0].Groups[1].Value.Split(new[] {','})
                    );
                    Model.GraphicElementsTable eleTable
                        = GetTable(
                            TableType.Model_GraphicElementsTable
                        ) as Model.GraphicElementsTable;
                    if (eleTable == null || eleTable.Items == null) {
                        return null;
                    }

                    return
                        GetGraphicElement(
                            eleTable != null
                                ? eleTable.Items
                                : null,
                            indexes
                        );
                }
            }

            return GetGraphicElementByPropertyLocator(
                container,
                propertyReferenceString
            );
        }

        /// <summary>
        /// Walks a dotted name by element names, ignoring the last segment, which is the property.
        /// For "Group1.Rect2.StartAngle", Group1 is found at the top, its children become the
        /// search list, and Rect2 is returned as the last element segment. A name without a dot
        /// returns the container's own element. An inner segment that matches nothing leaves the
        /// list unchanged, so the next segment is looked up at the same level.
        /// </summary>
        private
            static Model.GraphicElement GetGraphicElementByPropertyLocator(
                Model.GraphicContainer container,
                string propertyFullName
            ) {
            if (container == null ||
                string.IsNullOrEmpty(propertyFullName)) {
                return null;
            }

            if (!propertyFullName.Contains(".")) {
                return container.ContainerElement;
            }

            string[] stringSeparators = new[] {"."};
            string[] segments = propertyFullName.Split(
                stringSeparators,
                StringSplitOptions.None
            );
            var graphicElements = container.ElementsManager != null &&
                                  container.ElementsManager.Items != null
                ? container.ElementsManager.Items
                : new Model.GraphicElement[0];
            Model.GraphicElement graphicElement = null;
            for (int i = 0; i < segments.Length - 1; i++) {
                foreach (Model.GraphicElement element in graphicElements) {
                    if (element != null && string.Equals(
                        segments[i],
                        element.Name,
                        StringComparison.CurrentCultureIgnoreCase
                    )) {
                        graphicElement = element;
                        break;
                    }
                }

                // segments.Length - 2 is the last element segment; whatever was found there,
                // possibly null, is the result.
                if (i == segments.Length - 2) {
                    // it is the end of locator
                    return graphicElement;
                }

                Model.GroupElement group = graphicElement as Model.GroupElement;
                if (group != null) {
                    graphicElements = group.ChildGraphicElements;
                    graphicElement = null;
                } else {
                    // A non-group match continues the search in its owning container's element
                    // list.
                    Model.GraphicElement g = graphicElement;
                    if (g != null) {
                        graphicElements = g.OwningContainer.ElementsManager
                                              != null &&
                                          g.OwningContainer.ElementsManager
                                              .Items != null
                            ? g.OwningContainer.ElementsManager.Items
                            : new Model.GraphicElement[0];
                        graphicElement = null;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Consumes one queue entry per level, so the queue is spent afterwards. For path 1,0,2,
        /// item 1 must be a group, its child 0 a symbol, and element 2 of that symbol's table is
        /// returned. Non-numeric or out-of-range indexes, null slots, or entries left below an
        /// element that is neither group nor symbol give null.
        /// </summary>
        private
            static Model.GraphicElement GetGraphicElement(
                Model.GraphicElement[] elements,
                Queue<string> eleIndexs
            ) {
            if (elements == null || elements.Length == 0)
                return null;

            string eleIdx = eleIndexs.Dequeue();
            int idx = 0;
            if (!int.TryParse(eleIdx, out idx) ||
                idx >= elements.Length)
                return null;

            Model.GraphicElement ele = elements[idx];
            if (ele == null) {
                return null;
            }

            if (eleIndexs.Count > 0) {
                Model.GroupElement group = ele as Model.GroupElement;

                if (group != null) {
                    return GetGraphicElement(
                        group.ChildGraphicElements,
                        eleIndexs
                    );
                }

                Model.SymbolElement symbol = ele as Model.SymbolElement;

                if (symbol != null) {
                    Model.GraphicElementsTable eleTable =
                        symbol.SymbolContainer
                            .GetTable(
                                TableType
                                    .Model_GraphicElementsTable
                            ) as Model.GraphicElementsTable;

                    if (eleTable == null || eleTable.Items == null) {
                        return null;
                    }

                    return GetGraphicElement(
                        eleTable.Items,
                        eleIndexs
                    );
                }

                return null;
            }

            return ele;
        }

        /// <summary>
        /// Only Property-type references yield a name; others give null, which the supported-name
        /// checks never accept.
        /// </summary>
        private static string GetFixedPropertyName(Model.ElementPropertyReference property) {
            if (property == null ||
                property.ReferenceType !=
                RuntimeDataSupport.ReferenceType.Property) {
                return null;
            }

            return MAExporter.ElementGeometryExtension
                .GetPropertyName(property.ReferenceString);
        }

        /// <summary>
        /// Get Start Sweep Angle Value.
        /// </summary>
        /// <param name="eleProp">ElementPropertyReference</param>
        /// <returns></returns>
        private string GetStartSweepAngleValue(
            Model.ElementPropertyReference eleProp
        ) {
            // The angles come from the element itself, with the changed angle first; if no element
            // is found, the property's own value text is sent instead.
            Model.GraphicElement nativeEle = GetGraphicElement(
                string.Empty,
                eleProp
            );

            if (nativeEle != null) {
                if (string.Equals(
                        GetFixedPropertyName(eleProp),
                        StartAnglePropName,
                        StringComparison.CurrentCultureIgnoreCase
                    )) {
                    return nativeEle.StartAngle.ToString(
                            MAApp.EnglishCulture
                        ) +
                           "," +
                           nativeEle.SweepAngle.ToString(
                               MAApp.EnglishCulture
                           );
                }

                return nativeEle.SweepAngle.ToString(
                           MAApp.EnglishCulture
                       ) +
                       "," +
                       nativeEle.StartAngle.ToString(
                           MAApp.EnglishCulture
                       );
            }

            return eleProp.ReferenceVTS.Value.ValueAsString;
        }

        /// <summary>
        /// Unavailable when there is no VTS or value, or when the raw value is null and the status
        /// equals Int32.MaxValue together; a null raw value with any other status still counts as
        /// available.
        /// </summary>
        private
            static bool IsAvaliableVTS(
                RuntimeDataSupport.VTS vts
            ) {
            if (vts != null && vts.Value != null &&
                (vts.Value.RawValue != null ||
                 vts.Status != Int32.MaxValue)) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Choice order: point animations return their computed coordinate, which may be null and
        /// then drops the change; WCC animations on elements whose ToString contains neither
        /// EditBoxElement nor CalendarElement return their formatted text when it is not null, an
        /// empty string included; value display value expressions return formatted text when not
        /// null; everything else gets the value formatted by its data type.
        /// </summary>
        private
            static object GetFixedExpressionValue(
                RuntimeDataSupport.Expression expression,
                bool ignoreCheckAvaliable = false,
                bool isValueExpression = false
            ) {
            List<string> ignorableWord = new List<string>();
            ignorableWord.Add("EditBoxElement");
            ignorableWord.Add("CalendarElement");
            if (!ignoreCheckAvaliable && !IsAvaliableVTS(expression.ExpressionVTS)) {
                return null;
            }

            Animator.Animation animation = expression.GetNotifyableItem() as
                Animator.Animation;

            if (animation is Animator.PointAnimation) {
                MAApp
                    .ConsoleWriteLine(() =>
                            "Expression is used by " +
                            animation.GraphicElement.GetHierarchyNameForScript() +
                            " PointAnimation."
                    );
                return GetFixedPointAnimationExpressionValue(
                    expression,
                    animation
                );
            }
            else if (animation is Animator.WCCAnimation) {
                MAApp
                    .ConsoleWriteLine(() =>
                            "Expression is used by " +
                            animation.GraphicElement.GetHierarchyNameForScript() +
                            " WCCAnimation."
                    );

                bool isSkip = false;
                for (int i=0;i < ignorableWord.Count;i++)
                {
                    if (animation.GraphicElement.ToString()
                                    .Contains(ignorableWord[i]))
                    {
                        isSkip = true;
                        break;
                    }
                }
                
                if (isSkip == false)
                {
                    object fixedValue = GetWCCFormattedExpressionValue(
                        animation,
                        isValueExpression,
                        expression
                    );
                    if (fixedValue != null) {
                        return fixedValue;
                    }
                }
            }

            if (animation is Animator.ValueDisplayAnimation &&
                     isValueExpression) {
                MAApp
                    .ConsoleWriteLine(() =>
                            "Expression is used by " +
                            animation.GraphicElement.GetHierarchyNameForScript() +
                            " ValueDisplayAnimation."
                    );

                object fixedValue = GetFormattedExpressionValue(animation);

                if (fixedValue != null) {
                    return fixedValue;
                }
            }

            return GetValueString(expression.ExpressionValue);
        }

        /// <summary>
        /// Joins each item as caption, Spliter, value, Spliter and trims the final Spliter, so
        /// items (A,1) and (B,2) give A, 1, B and 2 with one Spliter between each. No items gives
        /// an empty string.
        /// </summary>
        private static string GetFormatedCaptionsFromListItem(
            ObservableCollection<CoreTypes.GRMListItem> listItems
        ) {
            string returnStr = string.Empty;

            if (listItems != null && listItems.Count > 0) {
                foreach (CoreTypes.GRMListItem item in listItems) {
                    returnStr += item.Caption + Spliter + item.Value + Spliter;
                }

                returnStr = returnStr.Substring(
                    0,
                    returnStr.Length - Spliter.Length
                );
            }

            return returnStr;
        }

        /// <summary>
        /// True only when the locator's expression index is the first entry of the animation's
        /// ExpressionList: with list [15, 16], i:[4,15] is the value expression and i:[4,16] is
        /// not; a locator not in the list or not in expression form gives false.
        /// </summary>
        private
            static bool IsValueExpression(
                string locator,
                Animator.Animation animation
            ) {
            bool retValue = false;
            int exprIndex = FindExpressionIndex(
                locator,
                animation
            );
            if (exprIndex > -1) {
                if (exprIndex == 0) {
                    retValue = true;
                }
            }

            return retValue;
        }

        /// <summary>
        /// Compares the captured digits as text with each list entry printed in
        /// MAApp.EnglishCulture, so "15" matches 15 but "015" matches nothing; -1 means not found
        /// or not an expression locator.
        /// </summary>
        private static int FindExpressionIndex(
            string locator,
            Animator.Animation animation
        ) {
            int index = -1;
            MatchCollection matches = exprRegex.Matches(locator);

            if (matches.Count > 0) {
                string exprIndex = matches[0].Groups[3].Value;
                index = animation.ExpressionList.FindIndex(
                    x =>
                        x.ToString(
                            MAApp.EnglishCulture
                        ) ==
                        exprIndex
                );
            }

            return index;
        }

        /// <summary>
        /// Get formatted value from ValueDisplayAnimation's expressionValue and ContentAlignment property.
        /// For elements without the FormattedText property e.g. common WCC elements, the value for FormattedText will be either
        /// null or string.Empty, in this case, instead of attempting to convert the formatted expression to native value,
        /// method will skip and return null.
        /// </summary>
        /// <param name="animation"></param>
        /// <returns>Text value based on the ContentAlignment property and the expression value.</returns>
        private static object GetFormattedExpressionValue(Animator.Animation animation) {
            string fixedValue = null;

            // The animation is applied to a TextSupportText built from the element rather than to
            // the element, then FormattedText is read, falling back to Text when empty; the
            // wrapper is disposed even if the update throws. Gives null when the element has no
            // text support.
            var iSupportText = animation.GraphicElement as Model.ISupportText;
            if (animation != null && iSupportText != null) {
                TextSupportText tempText = new TextSupportText(
                    iSupportText
                );

                try {
                    animation.UpdateGraphicElement(tempText);
                    fixedValue = tempText.FormattedText;
                    fixedValue = String.IsNullOrEmpty(fixedValue)
                        ? tempText.Text
                        : fixedValue;
                } finally {
                    if (tempText != null) {
                        tempText.Dispose();
                    }
                }
            }

            return fixedValue;
        }

        /// <summary>
        /// Get value from expression for WCC elements. 
        /// </summary>
        /// <param name="animation"></param>
        /// <param name="isValueExpression"> </param>
        /// <param name="expression"> </param>
        /// <returns>For listbox & drop-down elements the formatted captions from list-items.
        /// For calendar datetime elements the formatted values of datetime and applies expression to the formatted text.
        /// For other WCC elements, the formatted text with applies expression to the formatted text.</returns>
        private static object GetWCCFormattedExpressionValue(
            Animator.Animation animation,
            bool isValueExpression,
            RuntimeDataSupport.Expression expression
        ) {
            // Starts empty, so an element without text support on the value-expression path
            // returns an empty string rather than null.
            string fixedValue = String.Empty;

            /* - Refresh listbox control when symbol first opened. To pass empty text and list items to fixWCCExpressionValue.
             - The call eventually receives the value from IOEngineSession which is a different GraphicContainer, thus the
             listbox items are for that different symbol do not exist for the currently displayed container.*/
            if (animation != null) {
                // Non-value expressions: list-type elements send their item captions, falling back
                // to Text and then TextFormat; other text elements send FormattedText, then Text,
                // then TextFormat.
                if (!isValueExpression) {
                    Model.WCCListTypeElementBase listElement
                        = animation.GraphicElement as
                            Model.WCCListTypeElementBase;

                    if (listElement != null) {
                        animation.UpdateGraphicElement(listElement);
                        fixedValue = GetFormatedCaptionsFromListItem(
                            listElement.ListItems
                        );

                        if (string.IsNullOrEmpty(fixedValue))
                            fixedValue = listElement.Text;

                        fixedValue = string.IsNullOrEmpty(fixedValue)
                            ? listElement.TextFormat
                            : fixedValue;
                    } else {
                        var iSupportText = animation.GraphicElement as
                            Model.ISupportText;

                        if (iSupportText != null) {
                            TextSupportText tempText = new TextSupportText(
                                iSupportText
                            );

                            try {
                                animation.UpdateGraphicElement(
                                    tempText
                                );
                                fixedValue = tempText.FormattedText;
                                fixedValue = string.IsNullOrEmpty(fixedValue)
                                    ? tempText.Text
                                    : fixedValue;
                                fixedValue = string.IsNullOrEmpty(fixedValue)
                                    ? tempText.TextFormat
                                    : fixedValue;
                            } finally {
                                if (tempText != null) {
                                    tempText.Dispose();
                                }
                            }
                        }
                    }
                } else {
                    Model.ISupportText iSupportText
                        = animation.GraphicElement as
                            Model.ISupportText;

                    if (iSupportText == null) {
                        return fixedValue;
                    }

                    Model.DateTimePickerElement dateTimeElement
                        = animation.GraphicElement as
                            Model.DateTimePickerElement;

                    // Update the value array specifically when calendar is a datetime type.
                    if (dateTimeElement != null) {
                        // The picker text has two parts: the value formatted by the element's
                        // Format, then Spliter, short date, a space, long time, Spliter and the
                        // local UTC offset in minutes, such as 330 for five and a half hours ahead
                        // of UTC. DateTime, LongDate and unknown formats all use the long date;
                        // Custom uses the element's FormattedText as pattern with the en-us
                        // culture, the rest the current culture.
                        DateTime receivedValue = expression.ValueAsDateTime;

                        switch (dateTimeElement.Format) {
                            case Model.DateTimePickerFormat.DateTime:
                                fixedValue =
                                    receivedValue
                                        .ToLongDateString();
                                break;

                            case Model.DateTimePickerFormat.
                                     LongDate:
                                fixedValue =
                                    receivedValue
                                        .ToLongDateString();
                                break;

                            case Model.DateTimePickerFormat.
                                     ShortDate:
                                fixedValue =
                                    receivedValue
                                        .ToShortDateString();
                                break;

                            case Model.DateTimePickerFormat.Time:
                                fixedValue =
                                    receivedValue
                                        .ToLongTimeString();
                                break;

                            case Model.DateTimePickerFormat.Custom:

                                CultureInfo info = new CultureInfo("en-us");
                                fixedValue =
                                    receivedValue.ToString(
                                        dateTimeElement.FormattedText,
                                        info
                                    );
                                break;

                            default:
                                fixedValue =
                                    receivedValue
                                        .ToLongDateString();
                                break;
                        }

                        fixedValue += Spliter +
                                      receivedValue
                                          .ToShortDateString()
                                      + " "
                                      + receivedValue.ToLongTimeString()
                                      + Spliter
                                      + TimeZone.CurrentTimeZone
                                          .GetUtcOffset(
                                              DateTime.UtcNow
                                          ).TotalMinutes;
                    } else {
                        TextSupportText tempText = new TextSupportText(
                            iSupportText
                        );

                        try {
                            animation.UpdateGraphicElement(
                                tempText
                            );
                            fixedValue =
                                tempText.FormattedText;
                            fixedValue =
                                string.IsNullOrEmpty(fixedValue)
                                    ? tempText.Text
                                    : fixedValue;
                            fixedValue =
                                string.IsNullOrEmpty(fixedValue)
                                    ? tempText.TextFormat
                                    : fixedValue;
                        } finally {
                            if (tempText != null) {
                                tempText.Dispose();
                            }
                        }
                    }
                }
            }

            return fixedValue;
        }

        /// <summary>
        /// ExpressionList holds x,y index pairs, one per control point: [5, 6, 7, -1] means point 0
        /// uses expressions 5 and 6 and point 1 uses 7 for x with no y. An odd trailing entry is
        /// ignored because the loop runs Count / 2 times. The first pair containing this expression
        /// yields the matching coordinate as a double; if no pair matches or no point comes back
        /// the result is null.
        /// </summary>
        private static
            object GetFixedPointAnimationExpressionValue(
                RuntimeDataSupport.Expression expression,
                Animator.Animation animation
            ) {
            if (animation.GraphicElement == null ||
                animation.GraphicElement.OwningContainer == null) {
                return GetValueString(expression.ExpressionValue);
            }

            var expTable = animation
                               .GraphicElement
                               .OwningContainer
                               .GetTable(
                                   TableType
                                       .ExpressionTable
                               ) as
                               ExpressionTable;

            for (int i = 0; i < animation.ExpressionList.Count / 2; i++) {
                int xIndex = animation.ExpressionList[2 * i];
                int yIndex = animation.ExpressionList[2 * i + 1];
                RuntimeDataSupport.Expression xpropExpression = xIndex >= 0
                    ? expTable.GetItem(xIndex)
                    : null;
                RuntimeDataSupport.Expression ypropExpression = yIndex >= 0
                    ? expTable.GetItem(yIndex)
                    : null;

                bool isXpropMatched = xpropExpression == expression;
                bool isYpropMatched = ypropExpression == expression;
                if (isXpropMatched || isYpropMatched) {
                    CoreTypes.Point? newPoint = GetPointAnimationControlPoint(
                        animation,
                        i,
                        xpropExpression,
                        ypropExpression,
                        isXpropMatched,
                        isYpropMatched
                    );
                    if (newPoint != null) {
                        MAApp
                            .ConsoleWriteLine(
                                () => "Get fixed point position X=" +
                                      newPoint.Value.X +
                                      " Y=" +
                                      newPoint.Value.Y
                            );
                        return isXpropMatched
                            ? newPoint.Value.X
                            : newPoint.Value.Y;
                    }
                }
            }

            if (double.IsNaN(expression.ExpressionValue.ValueAsDouble) ||
                expression.ExpressionValue.ValueAsDouble < 1) {
                MAApp.ConsoleWriteLine(
                    () => "Point Animation expression value less than 0. Ignore it."
                );
                return null;
            }

            return null;
        }

        /// <summary>
        /// Refreshes the element from the animation, starts from the current control point with
        /// non-positive coordinates replaced by 0, and overrides the matched coordinate with the
        /// expression's value: current point (10, 0) with a good x value of 25 gives (25, 0). With
        /// at most one control point the element's BaseRect location is returned instead; otherwise
        /// the point goes through GetRelativePoint.
        /// </summary>
        private static
            CoreTypes.Point? GetPointAnimationControlPoint(
                Animator.Animation animation,
                int index,
                RuntimeDataSupport.Expression xpropExpression,
                RuntimeDataSupport.Expression ypropExpression,
                bool isXpropMatched,
                bool isYpropMatched
            ) {
            animation.UpdateGraphicElement(animation.GraphicElement);
            var points = animation.GraphicElement.AbsoluteControlPoints;

            if (points == null)
                return null;

            var point = GetPoint(points, index, animation);
            CoreTypes.Point currentPoint = new CoreTypes.Point(
                0,
                0
            );
            if (point != null) {
                if (point.Value.X > 0)
                    currentPoint.X = point.Value.X;
                if (point.Value.Y > 0)
                    currentPoint.Y = point.Value.Y;
            }

            CoreTypes.Point fixedPoint = new CoreTypes.Point(
                GetPointValue(
                    xpropExpression,
                    isXpropMatched,
                    currentPoint.X
                ),
                GetPointValue(
                    ypropExpression,
                    isYpropMatched,
                    currentPoint.Y
                )
            );

            if (points.Count <= 1) {
                // single point
                return animation.GraphicElement.BaseRect.Location;
            }

            return animation.GraphicElement.GetRelativePoint(fixedPoint);
        }

        /// <summary>
        /// With at most one point, an index of 0 or 1 and an animation given, the element's (XA,
        /// YA) is used; with more than one point, the point at the index when it exists; otherwise
        /// null.
        /// </summary>
        private
            static CoreTypes.Point? GetPoint(
                ICollection<CoreTypes.Point> points,
                int index,
                Animator.Animation animation = null
            ) {
            if (points == null)
                return null;

            CoreTypes.Point? point = index <= 1 && animation != null &&
                                     points.Count <= 1
                ? new CoreTypes.Point(
                    animation.GraphicElement.XA,
                    animation.GraphicElement.YA
                )
                : default(CoreTypes.Point?);

            if (points != null && points.Count > index &&
                points.Count > 1) {
                int i = 0;
                foreach (CoreTypes.Point temPoint in points) {
                    if (i == index) {
                        point = temPoint;
                        break;
                    }

                    i++;
                }
            }

            return point;
        }

        /// <summary>
        /// The expression's value is used only for the matched coordinate, with a value present,
        /// good status, not NaN and above 0; 0 or a negative value keeps the default.
        /// </summary>
        private
            static double GetPointValue(
                RuntimeDataSupport.Expression expression,
                bool isMatched,
                double defaultValue
            ) {
            if (isMatched && expression != null &&
                expression.HasExpressionValue &&
                expression.IsStatusGood &&
                !double.IsNaN(expression.ValueAsDouble) &&
                expression.ValueAsDouble > 0) {
                return expression.ValueAsDouble;
            }

            return defaultValue;
        }

        public IMADataChange Subscriber {
            get { return subscriber; }
        }

        public IMAProxy Proxy { get; set; }
        /// <summary>
        /// The calculator passed to the constructor, which also hands it to the base class.
        /// </summary>
        internal Model.IBoundsCalculator BoundCalculator { get; private set; }

        #endregion

        /// <summary>
        /// Finalizer path: Dispose(false) still stops the timer and cancels the tokens, but the
        /// queued OnDispose then only calls the base Dispose.
        /// </summary>
        ~MADisplayContainer() {
            Dispose(false);
        }
    }
}
