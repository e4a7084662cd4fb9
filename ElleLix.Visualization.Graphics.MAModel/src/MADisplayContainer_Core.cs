/*
 * Holds the container's state and its plumbing for construction, disposal, subscription and
 * locator lookup. The constructor starts a one-shot 20 ms timer whose SyncTimerProcessing runs the
 * actions Dispatch queued and re-arms itself after each batch; Dispose stops that timer, cancels
 * the tokens and hands OnDispose to a background queue, where managed cleanup runs once under
 * executionLock. SubscribeAll and the AttachNotification overloads walk the element tree, keeping
 * the index path on elementIdxStack to build "s:[path],i:[4,n]" locators and pairing each
 * expression with an MAExpressionDataChange, while GetExpression and GetAnimation follow such a
 * path back to the object. ReadData, InternalWriteExpressionData and InternalSubscribeReference
 * parse locators with the shared regular expressions, and writes turn text into a VTS with
 * CreateVTS before SetVTS.
 */
namespace ElleLix.Visualization.Graphics.MAModel {
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using ElleLix.Client.Scripting;
    using ElleLix.Visualization.Graphics.Animator;
    using ElleLix.Visualization.Graphics.CoreTypes;
    using ElleLix.Visualization.Graphics.MACommon;
    using ElleLix.Visualization.Graphics.Model;
    using ElleLix.Visualization.Graphics.MAContractsLib.Contracts;
    using ElleLix.Visualization.Graphics.MAExporter;
    using ElleLix.Visualization.Graphics.ScriptLibrary;
    using ElleLix.Visualization.Services;
    using ElleLix.Visualization.Services.TimeProvider;
    using ElleLix.Visualization.Services.RuntimeData.ExpressionManager;
    using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;
    using ElleLix.Visualization.Services.RuntimeData.TableBase;
    using RuntimeDataSupport = ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;

    /// <summary>
    /// Provides an in proc adaptor model to access IGraphicObject.
    /// </summary>
    /// <remarks>
    /// MADisplayContainer will raise ModelAccess CLR eventss (IMADataChange) to let session manager notify client.
    /// MADisplayContainer will also provides access to IGraphicObject.
    /// </remarks>
    public partial class MADisplayContainer : Model.DisplayContainer, IMAContainer {
        #region Private Consts & Fields

        /// <summary>
        /// Makes the managed part of OnDispose run at most once, through isDisposingManaged.
        /// </summary>
        private readonly object managedDisposeLock = new object();
        /// <summary>
        /// Serializes Load, Subscribe, SetSubscriptionCallback, SubscribeProperties, the
        /// finish-load work and OnDispose, so disposal waits for a running load or subscription to
        /// end.
        /// </summary>
        private readonly object executionLock = new object();
        /// <summary>
        /// Pending OnDispose calls; while it is not empty a background task is already draining it,
        /// which is how Dispose decides whether to start one.
        /// </summary>
        private readonly Queue<Action> disposingQueue = new Queue<Action>();
        /// <summary>
        /// Guards every enqueue and dequeue of disposingQueue.
        /// </summary>
        private readonly object disposingQueueLock = new object();

        private Task lastTask;
        /// <summary>
        /// Process-wide; set by the first InitialConfiguration call.
        /// </summary>
        private static bool isInitialized;
        /// <summary>
        /// The $Language reference obtained by SubscribeToLanguage.
        /// </summary>
        private RuntimeDataSupport.Reference languageReference;
        /// <summary>
        /// Upper-case names compared ignoring case in the current culture; together they form
        /// SupportProperties, the only property names reported to the client.
        /// </summary>
        private const string StartAnglePropName = "STARTANGLE";
        private const string SweepAnglePropName = "SWEEPANGLE";
        /// <summary>
        /// Separator placed between list captions and values and between the date-time parts sent
        /// to the client.
        /// </summary>
        private const string Spliter = "8#4@$";
        private static readonly string[] SupportProperties;
        /// <summary>
        /// Expression changes whose owning animation has one of these types are not reported; only
        /// Path is listed.
        /// </summary>
        private static readonly Common.AnimationType[] IgnoreAnimationTypes;
        /// <summary>
        /// Load file name when no symbol is given, and a locator that InternalSubscribeReference
        /// refuses.
        /// </summary>
        private const string MobileAccessTaskName = "Mobile Access Task";
        /// <summary>
        /// Milliseconds before each sync timer run; the timer is one-shot and re-armed after each
        /// batch.
        /// </summary>
        private const int ScriptingSyncInterval = 20;
        /// <summary>
        /// With scriptResolveLock below, makes InitScriptResolver do its work once per process.
        /// </summary>
        private static bool isScriptResolveInit;
        private static object scriptResolveLock;
        /// <summary>
        /// Index path from the root to the element being visited; created by SubscribeAll, pushed
        /// on entry and popped on exit by AttachNotification.
        /// </summary>
        private Stack<int> elementIdxStack;
        private static Regex exprRegex;
        private static Regex exprIndexRegex;
        /// <summary>
        /// Client callback set by SetSubscriptionCallback; every Wrapper method checks it.
        /// </summary>
        private IMADataChange subscriber;
        /// <summary>
        /// Upper-cased references already subscribed by InternalSubscribeReference; a repeat
        /// subscription is skipped.
        /// </summary>
        private List<string> referenceNames;
        /// <summary>
        /// Expression locators, compared without case, waiting for the first-value replay in
        /// InternalFinishLoad; a locator already present is not added again.
        /// </summary>
        private Dictionary<string, RuntimeDataSupport.Expression> dirtyExpressions;
        /// <summary>
        /// Every renderer created by AddElementRender, disposed in OnDispose.
        /// </summary>
        private List<IElementRender> renders;
        private Collection<CustomPropertyData> customProperties;
        /// <summary>
        /// Cancels the finish-load tasks and render work; its token is also handed to the base as
        /// RenderTaskCancellationToken.
        /// </summary>
        private CancellationTokenSource renderCancellationToken;
        /// <summary>
        /// Set by Dispose; after that no queued action runs, no notification reaches the client and
        /// the sync timer is not re-armed.
        /// </summary>
        private bool isDisposing;
        private bool isDisposingManaged;
        /// <summary>
        /// One-shot timer running SyncTimerProcessing; null after Dispose.
        /// </summary>
        private Timer syncActionTimer;
        /// <summary>
        /// Actions queued by Dispatch and taken in batches by SyncTimerProcessing.
        /// </summary>
        private PendingActionList pendingActionsProcessor;

        /// <summary>
        /// Disposed and then set to null by OnDispose under runtimeExpressionLock.
        /// </summary>
        private List<RuntimeDataSupport.Expression> runtimeExpressions =
            new List<RuntimeDataSupport.Expression>();
        private readonly object runtimeExpressionLock = new object();

        #region Constant values

        /// <summary>
        /// Animation locator: "s:[2,0],i:[3,10,5]" captures 2,0 in group 1, event type 10 in group
        /// 3 and animation index 5 in group 4. The pattern is not anchored, so it also matches
        /// inside a longer string.
        /// </summary>
        private Regex animationRegex =
            new Regex(
                "s:\\[((\\d+,?)*)\\],i:\\[3,(\\d+),(\\d+)\\]",
                RegexOptions.IgnoreCase
            );

        /// <summary>
        /// Reference locator: "a:[Tank1],v:[me.Level]" captures Tank1 in group 1 and me.Level in
        /// group 2; an empty a:[] is allowed, an empty v:[] is not.
        /// </summary>
        private Regex exprReferenceRegex =
            new Regex(
                "a:\\[(.*)\\],v:\\[(.+)\\]",
                RegexOptions.IgnoreCase
            );

        /// <summary>
        /// Matches me as a whole word in any case, so me.Level and Me.Level are rewritten but
        /// Home.Level is not.
        /// </summary>
        private Regex exprMeRegex =
            new Regex(
                "\\bme\\b",
                RegexOptions.IgnoreCase
            );

        #endregion
        #endregion

        #region Constructor

        /// <summary>
        /// Creates the shared locks and patterns before any instance exists. exprRegex reads
        /// "s:[1,3],i:[4,7]" as path 1,3 in group 1 and expression 7 in group 3; an empty path s:[]
        /// also matches, and its single empty index then fails to parse, so lookups return null.
        /// exprIndexRegex finds the i:[4,n] part so it can be rewritten.
        /// </summary>
        static MADisplayContainer() {
            sdkProxyLock = new object();
            securityProxyLock = new object();
            scriptResolveLock = new object();
            exprRegex = new Regex(
                "s:\\[((\\d+,?)*)\\],i:\\[4,(\\d+)\\]",
                RegexOptions.IgnoreCase
            );
            exprIndexRegex = new Regex(
                "i:\\[4,\\d+\\]",
                RegexOptions.IgnoreCase
            );
            SupportProperties = new[] {StartAnglePropName, SweepAnglePropName};
            IgnoreAnimationTypes = new[] {Common.AnimationType.Path};
        }

        /// <summary>
        /// The sync timer is created after pendingActionsProcessor, since its first run comes 20 ms
        /// later on a pool thread. Script actions raised through SyncScriptExecuted go to Dispatch
        /// from construction on, until Dispose or a symbol-less Load removes the handler.
        /// </summary>
        public MADisplayContainer(IBoundsCalculator boundCalculator)
            : base(boundCalculator) {
            BoundCalculator = boundCalculator;
            pendingActionsProcessor = new PendingActionList();
            syncActionTimer = new Timer(
                SyncTimerProcessing,
                this,
                ScriptingSyncInterval,
                Timeout.Infinite
            );

            InitialConfiguration();
            InitScriptResolver();

            renders = new List<IElementRender>();
            referenceNames = new List<string>();
            dirtyExpressions = new Dictionary<string, RuntimeDataSupport.Expression>(
                StringComparer.OrdinalIgnoreCase
            );
            renderCancellationToken = new CancellationTokenSource();
            RenderTaskCancellationToken = renderCancellationToken.Token;
            ReferenceValidator = RuntimeDataSupport.ReferenceValidator.Instance;
            SyncScriptExecuted += DisplayContainerIn_SyncScriptExecuted;
        }

        #endregion

        #region Private method - for dispose

        /// <summary>
        /// Stop subscription to all change notifications.
        /// Stop scripts from running.
        /// </summary>
        protected virtual void StopContainer() {
            // Nothing to stop before a symbol is loaded with subscriptions. Otherwise it waits up
            // to WaitToStopScriptsTimeout (100 ms) for the tasks of this symbol reference; on
            // timeout it logs and returns without waiting further.
            if (SubscriptionGroups == null ||
                string.IsNullOrEmpty(VisualElementReference)) {
                return;
            }

            using (ManualResetEventSlim startScriptsDone =
                new ManualResetEventSlim()) {
                Task.Factory.StartNew(
                    () =>
                    {
                        // Wait for all tasks associated with this reference to complete
                        // before checking for subscription count.
                        WaitForAllTasks(SymbolReferenceName ?? string.Empty);
                        startScriptsDone.Set();
                    }
                );

                if (!startScriptsDone.Wait(
                    WaitToStopScriptsTimeout)) {
                    MADiagnostics
                        .LogInfo(
                            string.Format(
                                CultureInfo.CurrentCulture,
                                DiagnosticsResources
                                    .Runtime_FailedToStopDataAndScripting,
                                WaitForStartScriptsDoneTimeout,
                                SymbolReferenceName ?? string.Empty
                            )
                        );
                }
            }
        }

        #endregion

        #region Set Cross Session ID

        /// <summary>
        /// Sets the username based on the provided token.
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="userInfo"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        [SuppressMessage(
            "Microsoft.Naming",
            "CA1702:CompoundWordsShouldBeCasedCorrectly"
        )]
        [SuppressMessage(
            "Microsoft.Usage",
            "CA1801:ReviewUnusedParameters",
            MessageId = "userInfo"
        )]
        [SuppressMessage(
            "Microsoft.Usage",
            "CA1801:ReviewUnusedParameters",
            MessageId = "token"
        )]
        [SuppressMessage(
            "Microsoft.Performance",
            "CA1822:MarkMembersAsStatic"
        )]
        public virtual bool SetLogonInfo(
            int sessionId,
            string userInfo,
            string token
        ) {
            // Forwards when any of the three values is given: a session id of 0 or more, a user
            // info or a token; (-1, null, null) returns false without calling OnSetLogOnInfo. The
            // token text is not written to the log, only *** when present.
            if (sessionId >= 0 || !string.IsNullOrEmpty(userInfo) || !string.IsNullOrEmpty(token)) {
                MADiagnostics
                    .LogTrace(
                        "[Runtime] Logon information: session id: [" +
                        sessionId +
                        "] userInfo: [" +
                        (userInfo ?? "NULL") +
                        "] token: [" +
                        (string.IsNullOrEmpty(token) ? "NULL" : "***") +
                        "]"
                    );

                return OnSetLogOnInfo(sessionId, userInfo, token);
            }

            return false;
        }

        #endregion

        #region Disposal

        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed",
            MessageId = "renderCancellationToken")]
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed",
            MessageId = "dispatcherReadyEvent")]
        [SuppressMessage("Microsoft.Usage", "CA2215:Dispose methods should call base class dispose")]
        protected override void Dispose(bool disposing) {
            // The first steps stop work: unhook script actions, cancel the render and dispatcher
            // tokens, flag disposal, stop the timer and clear queued actions. Exceptions in these
            // steps are swallowed so they do not prevent the queueing below.
            try {
                SyncScriptExecuted -= DisplayContainerIn_SyncScriptExecuted;
                renderCancellationToken.Cancel();

                var cancellationTokenSource =
                    DispatcherCancellationTokenSource;
                if (cancellationTokenSource != null) {
                    cancellationTokenSource.Cancel();
                }

                // Set after the tokens are cancelled; SyncTimerProcessing checks both, so a
                // running batch stops either way.
                isDisposing = true;

                syncActionTimer.Change(Timeout.Infinite, Timeout.Infinite);
                syncActionTimer.Dispose();
                syncActionTimer = null;

                pendingActionsProcessor.ClearProcessingList();
                StopContainer();
            } catch {
            }

            // Outside the try, so an exception here leaves Dispose before OnDispose is queued.
            StopContainer();

            // A non-empty queue means a drain task is already running, so this call only enqueues;
            // otherwise it enqueues and starts the task. The task peeks, runs the action and
            // dequeues afterwards, so the queue stays non-empty while an action runs and
            // concurrent Dispose calls only enqueue. OnDispose failures are ignored.
            lock (disposingQueueLock) {
                if (disposingQueue.Count > 0) {
                    disposingQueue.Enqueue(() => OnDispose(disposing));
                    return;
                }

                disposingQueue.Enqueue(() => OnDispose(disposing));

                Task.Factory.StartNew(
                    () =>
                    {
                        while (disposingQueue.Count > 0) {
                            Action disposeAction = disposingQueue.Peek();

                            try {
                                disposeAction();
                            } catch {
                            }

                            lock (disposingQueueLock) {
                                disposingQueue.Dequeue();
                            }
                        }
                    }
                );
            }
        }

        /// <summary>
        /// Runs on the drain task under executionLock. For the finalizer (disposing false) only the
        /// base Dispose runs. For explicit disposal the managed cleanup runs once: cancel tokens,
        /// base Dispose, dispose renderers, cancel and dispose the render token, dispose runtime
        /// expressions. Afterwards renders, renderCancellationToken and runtimeExpressions are
        /// null.
        /// </summary>
        protected virtual void OnDispose(bool disposing) {
            lock (executionLock) {
                if (!disposing) {
                    try {
                        base.Dispose(disposing);
                    } catch (Exception ex) {
                        HandleException(ex);
                    }

                    return;
                }

                try {
                    lock (managedDisposeLock) {
                        if (isDisposingManaged)
                            return;

                        isDisposingManaged = true;

                        if (SymbolReferenceName != null) {
                            MADiagnostics.LogTrace(
                                string.Format(
                                    CultureInfo.CurrentCulture,
                                    DiagnosticsResources.Runtime_DisposeInstance,
                                    SymbolReferenceName
                                )
                            );
                        }

                        PreDisposing();

                        try {
                            base.Dispose(disposing);
                        } catch (Exception ex) {
                            HandleException(ex);
                        }

                        if (lastTask != null) {
                            lastTask = null;
                        }

                        if (renders != null) {
                            foreach (IElementRender render in renders) {
                                IDisposable disposable = render as IDisposable;
                                if (disposable != null) {
                                    disposable.Dispose();
                                }
                            }

                            renders.Clear();
                            renders = null;
                        }

                        if (renderCancellationToken != null) {
                            renderCancellationToken.Cancel();
                            renderCancellationToken.Dispose();
                            renderCancellationToken = null;
                        }

                        lock (runtimeExpressionLock) {
                            // Each expression is disposed in its own try, so one failure does not
                            // stop the rest.
                            foreach (RuntimeDataSupport.Expression expression in runtimeExpressions) {
                                try {
                                    expression.Dispose();
                                } catch (Exception ex) {
                                    MAApp.ConsoleWriteLine(() => ex.Message);
                                }
                            }

                            runtimeExpressions.Clear();
                            runtimeExpressions = null;
                        }

                        if (SymbolReferenceName != null) {
                            MADiagnostics.LogTrace(
                                string.Format(
                                    CultureInfo.CurrentCulture,
                                    DiagnosticsResources.Runtime_FinishDisposeInstance,
                                    SymbolReferenceName
                                )
                            );
                        }
                    }
                } catch (Exception ex) {
                    HandleException(ex);
                }
            }
        }

        private void PreDisposing() {
            try {
                // First cancel all the pending renderings.
                // This will ensure that renderings for graphic scripts out of cache don't take time.
                if (renderCancellationToken != null) {
                    renderCancellationToken.Cancel();
                }

                var cancellationTokenSource =
                    DispatcherCancellationTokenSource;
                if (cancellationTokenSource != null) {
                    cancellationTokenSource.Cancel();
                }
            } catch (Exception ex) {
                HandleException(ex);
            }
        }

        #endregion

        #region Element Render

        /// <summary>
        /// Creates a renderer for every element through RendererFactory, attaches it to the element
        /// and records it in renders for disposal, then recurses into group children and symbol
        /// containers so every nested element gets one.
        /// </summary>
        private void AddElementRender(
            GraphicContainer symbolContainer
        ) {
            GraphicElementsTable elementsTable
                = symbolContainer.GetTable(
                    TableType.Model_GraphicElementsTable
                ) as GraphicElementsTable;

            if (elementsTable != null &&
                elementsTable.Items != null) {
                for (
                    int i = 0,
                        count = elementsTable.Items.Length;
                    i < count;
                    i++) {
                    GraphicElement ele = elementsTable.Items[i];
                    if (ele != null) {
                        var eleRender = RendererFactory.Create(
                            ele,
                            this
                        );
                        ele.AddElementRender(eleRender);
                        renders.Add(eleRender);

                        // We need add element render for it's children also
                        GroupElement group = ele as GroupElement;
                        if (group != null) {
                            AddElementRender(
                                group.ChildGraphicElements
                            );
                        }

                        SymbolElement symbol = ele as SymbolElement;
                        if (symbol != null) {
                            AddElementRender(
                                symbol.SymbolContainer
                            );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same work for a group's child array; a null or empty array is ignored.
        /// </summary>
        private
            void AddElementRender(
                GraphicElement[] elements
            ) {
            if (elements == null || elements.Length == 0)
                return;

            for (
                int i = 0,
                    count = elements.Length;
                i < count;
                i++) {
                GraphicElement ele = elements[i];

                if (ele != null) {
                    var eleRender = RendererFactory.Create(
                        ele,
                        this
                    );
                    ele.AddElementRender(eleRender);
                    renders.Add(eleRender);

                    // We need add element render for it's children also
                    GroupElement group = ele as GroupElement;
                    if (group != null) {
                        AddElementRender(
                            group.ChildGraphicElements
                        );
                    }

                    SymbolElement symbol = elements[i] as SymbolElement;
                    if (symbol != null) {
                        AddElementRender(
                            symbol.SymbolContainer
                        );
                    }
                }
            }
        }

        #endregion

        #region stop

        /// <summary>
        /// Dispose queues the managed cleanup on a background task, so Stop can return true before
        /// that cleanup has finished. False only when Dispose throws.
        /// </summary>
        public bool Stop() {
            try {
                MADiagnostics.LogTrace(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        DiagnosticsResources.Runtime_StopListenInstance,
                        SymbolReferenceName ?? string.Empty
                    )
                );

                Dispose();
            } catch (Exception e) {
                HandleException(e);
                return false;
            }

            return true;
        }

        #endregion

        #region Expression Access

        /// <summary>
        /// Read data from GraphicContainer by given locator string
        /// </summary>
        /// <param name="locator">example: 'a:[], v:[SV5.Graphic0.Graphic7.Animations0.COLOR]'</param>
        /// <returns></returns>
        public ExpressionData ReadData(string locator) {
            // Only expression-form locators such as "s:[1,0],i:[4,3]" are resolved; any other
            // form, a missing subscriber, a path that resolves to nothing or an exception gives
            // GetEmptyExpression's result.
            try {
                MAApp
                    .ConsoleWriteLine(() =>
                            "read expression:" + locator
                    );

                if (subscriber == null) {
                    MADiagnostics.LogTrace(
                        String.Format(
                            CultureInfo.CurrentCulture,
                            DiagnosticsResources.FailedToReadData,
                            locator
                        )
                    );
                    return GetEmptyExpression(locator);
                }

                MatchCollection matches = exprRegex.Matches(locator);

                if (matches.Count > 0) {
                    Queue<string> indexes = new Queue<string>(
                        matches[0].Groups[1].Value.Split(new[] {','})
                    );
                    string exprIndex = matches[0].Groups[3].Value;
                    var expr = GetExpression(
                        this,
                        indexes,
                        exprIndex
                    );
                    if (expr != null) {
                        return CreateInitializeExpressionData(
                            locator,
                            expr
                        );
                    }
                }

                return GetEmptyExpression(locator);
            } catch (Exception e) {
                HandleException(e);
                return GetEmptyExpression(locator);
            }
        }

        /// <summary>
        /// Public entry used by the notification objects; ignored once disposing, and exceptions
        /// are logged here instead of returning to the caller.
        /// </summary>
        public void OnExpressionDataChange(
            string locator,
            RuntimeDataSupport.Expression expression
        ) {
            try {
                if (isDisposing)
                    return;
                ProcessExpressionChanged(
                    locator,
                    expression
                );
            } catch (Exception e) {
                HandleException(e);
            }
        }

        /// <summary>
        /// Same guard and logging as OnExpressionDataChange, for property references.
        /// </summary>
        public void OnPropertyDataChange(
            string locator,
            Model.ElementPropertyReference prop
        ) {
            try {
                if (isDisposing)
                    return;
                ProcessPropertyChanged(
                    locator,
                    prop
                );
            } catch (Exception e) {
                HandleException(e);
            }
        }

        /// <summary>
        /// Same guard and logging as OnExpressionDataChange, for custom property expressions.
        /// </summary>
        public void OnCustomPropertyDataChange(
            string locator,
            string propertyName,
            RuntimeDataSupport.Expression expression
        ) {
            try {
                if (isDisposing)
                    return;
                ProcessCustomPropertyChanged(
                    locator,
                    propertyName,
                    expression
                );
            } catch (Exception e) {
                HandleException(e);
            }
        }

        /// <summary>
        /// Skips null entries and those without locator or value. The final argument is true for
        /// every type except Reference. The try wraps the whole loop, so the first failing entry
        /// stops the remaining ones, and a null collection is only logged.
        /// </summary>
        public void SetCustomProperty(
            Collection<CustomPropertyData> customProperties
        ) {
            try {
                foreach (var customProperty in customProperties) {
                    if (customProperty == null ||
                        string.IsNullOrEmpty(customProperty.Locator) ||
                        string.IsNullOrEmpty(customProperty.Value)) {
                        continue;
                    }

                    ScriptLibrary.SetCustomPropertyValue(
                        RootContainer,
                        null,
                        customProperty.Locator,
                        customProperty.Value,
                        customProperty.IwsDataType !=
                        IwsDataType.Reference
                    );

                    MADiagnostics.LogTrace(
                        String.Format(
                            CultureInfo.CurrentCulture,
                            DiagnosticsResources.SucceedToWriteCP,
                            customProperty.Value,
                            customProperty.Locator
                        )
                    );
                }
            } catch (Exception e) {
                HandleException(e);
            }
        }

        // For custom property, we should call script immediately.
        private void InitializeCPData() {
            // Same writes as SetCustomProperty for the list saved by Load; InternalFinishLoad runs
            // it before data and scripting start.
            if (null != customProperties &&
                customProperties.Count > 0) {
                try {
                    foreach (var customProperty in customProperties) {
                        if (customProperty == null ||
                            string.IsNullOrEmpty(customProperty.Locator) ||
                            string.IsNullOrEmpty(customProperty.Value)) {
                            continue;
                        }

                        ScriptLibrary.SetCustomPropertyValue(
                            RootContainer,
                            null,
                            customProperty.Locator,
                            customProperty.Value,
                            customProperty.IwsDataType !=
                            IwsDataType.Reference
                        );

                        MADiagnostics.LogTrace(
                            String.Format(
                                CultureInfo.CurrentCulture,
                                DiagnosticsResources.SucceedToWriteCP,
                                customProperty.Value,
                                customProperty.Locator
                            )
                        );
                    }
                } catch (Exception e) {
                    HandleException(e);
                }
            }
        }

        #endregion

        #region Subscription

        /// <summary>
        /// For each reference in the container's references table: names other than STARTANGLE and
        /// SWEEPANGLE only get their renderer's change settings updated, when the element has a
        /// VirtualElementRender; supported names get an MAPropertyDataChange named by the element's
        /// hierarchy name, a dot and the fixed property name, or the upper-cased reference string
        /// when no element is found. It then recurses into symbol elements only; groups are not
        /// visited.
        /// </summary>
        public void AttachNotificationToProperty(
            GraphicContainer container
        ) {
            ElementPropertyReferenceTable propTable
                = container.GetTable(TableType.Model_ReferencesTable)
                      as ElementPropertyReferenceTable;
            if (propTable != null) {
                for (
                    int i = 0,
                        count = propTable.Count;
                    i < count;
                    i++) {
                    ElementPropertyReference eleProp
                        = propTable.GetTableItem(i)
                              as ElementPropertyReference;

                    if (eleProp != null) {
                        string propertyName = eleProp.ReferenceString;
                        string fixedPropName = ElementGeometryExtension.GetPropertyName(propertyName);
                        GraphicElement eleOfProperty = GetGraphicElement(
                            string.Empty,
                            eleProp
                        );

                        if (!SupportProperties.Contains(
                            fixedPropName,
                            StringComparer.CurrentCultureIgnoreCase
                        )) {
                            // Currently we only support following properties, otherwise we will get all notification for all attribute change in symbol.
                            VirtualElementRender render = eleOfProperty
                                                          ?.GetRenderElement
                                                              as
                                                              VirtualElementRender;
                            if (render != null) {
                                // update change settings so that we did not process any property change notification
                                render.CheckAndNotifyChange(
                                    true,
                                    Common.RenderFrequency.EveryDisplayLoad,
                                    ElementPropertyIdentity
                                        .ColorBlinkTrigger
                                );
                            }
                        } else {
                            MAApp.ConsoleWriteLine(() => "subscribe property:" + propertyName
                            );

                            if (eleOfProperty != null) {
                                propertyName = eleOfProperty
                                                   .GetHierarchyNameForScript() +
                                               "." +
                                               fixedPropName;
                                MAApp
                                    .ConsoleWriteLine(
                                        () =>
                                            "Get fixed property name: " +
                                            propertyName
                                    );
                            } else {
                                propertyName = propertyName.ToUpperInvariant();
                            }

                            eleProp
                                .RuntimeAddNotification(
                                    new MAModel.MAPropertyDataChange(
                                        propertyName,
                                        eleProp,
                                        this
                                    )
                                );
                        }
                    }
                }
            }

            GraphicElementsTable eleTable = container.GetTable(
                TableType.Model_GraphicElementsTable
            ) as GraphicElementsTable;
            if (eleTable == null || eleTable.Items == null) {
                return;
            }

            for (
                int i = 0,
                    count = eleTable.Count;
                i < count;
                i++) {
                SymbolElement symbolEle = eleTable.GetTableItem(i)
                                              as SymbolElement;
                // Resolve references in child symbols
                if (symbolEle != null) {
                    AttachNotificationToProperty(symbolEle.SymbolContainer);
                }
            }
        }

        /// <summary>
        /// Subscribe the change for the whole container.
        /// </summary>
        public void SubscribeAll() {
            // Resets elementIdxStack, which the recursive AttachNotification requires, then
            // attaches every expression of every animation in the tree; errors are logged.
            try {
                elementIdxStack = new Stack<int>();
                AttachNotification(this);
            } catch (Exception e) {
                HandleException(e);
            }
        }

        /// <summary>
        /// Change notifications after Dispose has begun are ignored.
        /// </summary>
        public override void OnDataChange(
            ChangePriority priority = ChangePriority.Normal
        ) {
            if (isDisposing) {
                return;
            }

            base.OnDataChange(priority);
        }

        /// <summary>
        /// Does nothing here and reports success; subclasses may override it.
        /// </summary>
        public virtual bool SubscribeReference(string referenceName) {
            return true;
        }

        /// <summary>
        /// Reports success without writing anything; subclasses may override it.
        /// </summary>
        public virtual
            WriteOperationResult WriteReference(
                string referenceName,
                ExpressionData dataToWrite
            ) {
            return new WriteOperationResult(
                true,
                string.Empty
            );
        }

        #endregion

        #region Dispatch

        /// <summary>
        /// We are moving to an implementation where all animations and custom data calls can now be made independently, so
        /// we do not really need a queue for controlling the order of updates.  We will just try to complete each
        /// individually.
        /// </summary>
        /// <param name="state"></param>

        #region syns data and script

        private void SyncTimerProcessing(object state) {
            // Takes the queued actions and runs them in order on the timer thread. An action runs
            // only while not disposing and while the dispatcher token exists and is not cancelled;
            // once that no longer holds, the rest of the batch is not run. An action's exception
            // is logged and the next one runs. The finally re-arms the one-shot timer for 20 ms
            // unless disposing, so runs never overlap.
            try {
                var actionsList = pendingActionsProcessor.GetProcessingList();
                if (actionsList != null && actionsList.Length > 0) {
                    for (
                        int i = 0,
                            count = actionsList.Length;
                        i < count;
                        i++) {
                        try {
                            if (!isDisposing &&
                                DispatcherCancellationTokenSource != null && !DispatcherCancellationTokenSource
                                    .IsCancellationRequested) {
                                actionsList[i].Invoke();
                            }

                            if (isDisposing ||
                                DispatcherCancellationTokenSource ==
                                null ||
                                DispatcherCancellationTokenSource
                                    .IsCancellationRequested) {
                                return;
                            }
                        } catch (Exception ex) {
                            HandleException(ex);
                        }
                    }
                }
            } catch (Exception ex) {
                HandleException(ex);
            } finally {
                try {
                    if (syncActionTimer != null && 
                        !isDisposing) {
                        syncActionTimer.Change(
                        ScriptingSyncInterval,
                        Timeout.Infinite
                    );
                    }
                } catch {
                }
            }
        }

        /// <summary>
        /// The sync script executed.
        /// </summary>
        /// <param name="action">action to dispatch</param>
        private
            void DisplayContainerIn_SyncScriptExecuted(
                Action action
            ) {
            // Queues a script action through Dispatch; actions are dropped once disposing or while
            // no dispatcher token source exists. A TaskCanceledException only reaches the console.
            if (isDisposing)
                return;

            if (DispatcherCancellationTokenSource != null) {
                try {
                    Dispatch(action, DispatcherCancellationTokenSource);
                } catch (TaskCanceledException exp) {
                    MAApp
                        .ConsoleWriteLine(() =>
                                exp.Message
                        );
                } catch (Exception ex) {
                    MADiagnostics.LogWarning(ex.ToString());
                    HandleException(ex);
                }
            }
        }

        #endregion

        /// <summary>
        /// A null action throws ArgumentNullException; a cancelled token source drops the action
        /// silently. LockedToken is paired with Release in the finally, so the source is released
        /// on every path after taking it, and the action is added only if the locked token is not
        /// cancelled.
        /// </summary>
        internal void Dispatch(
            Action func,
            Common.RenewableCancellationTokenSource tokenSource
        ) {
            if (func == null) {
                throw new ArgumentNullException(nameof(func));
            }

            if (tokenSource.IsCancellationRequested) {
                return;
            }

            CancellationToken cancelLock = tokenSource.LockedToken;
            {
                try {
                    if (!cancelLock.IsCancellationRequested) {
                        pendingActionsProcessor.Add(func);
                    }
                } catch (Exception e) {
                    HandleException(e);
                } finally {
                    tokenSource.Release();
                }
            }
        }
        #endregion

        #region Write Data
        /// <summary>
        /// With an expression value, the text is converted to that expression's data type; an edge
        /// client's Date text is first parsed with the invariant culture and rewritten in the
        /// current culture, and a parse failure refuses the write with null. Without one the type
        /// is guessed from IwsDataType. Unparsable text, or a type without a case here, gives null.
        /// The timestamp is TimeProviderService.Now.
        /// </summary>
        private static VTS CreateVTS(ExpressionData dataToWrite, ReferenceExpression referenceExpression) {
            VTS vts;

            // Simple use expression to override
            if (referenceExpression != null && referenceExpression.ExpressionValue != null) {
                try {
                    DataValue dataValue;

                    // GetValueString yields invariant format, so we need convert.
                    if (MAApp.IsEdgeClient && referenceExpression.ExpressionValue.DataType == Services.RuntimeData.RuntimeDataSupport.DataType.Date)
                    {
                        DateTime convertedResult;
                        if (DateTime.TryParse(dataToWrite.Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out convertedResult))
                        {
                            dataToWrite.Value = convertedResult.ToString(CultureInfo.CurrentCulture);
                        }
                        else
                        {
                            MADiagnostics.LogTrace(
                                    "DateTime value format is incorrect.");
                            return null;
                        }
                    }
                    dataValue = new DataValue(
                        dataToWrite.Value,
                        referenceExpression.ExpressionValue.DataType,
                        true
                    );
                    vts = new VTS {
                        ValueInternal = dataValue,
                        TimestampInternal = TimeProviderService.Now
                    };

                    return vts;
                } catch (Exception) {
                    MADiagnostics.LogTrace(
                        string.Format(CultureInfo.CurrentCulture,
                            DiagnosticsResources.Runtime_FailedWriteValueBack,
                            dataToWrite.Locator
                        )
                    );
                    return null;
                }
            }

            // Could not find Expression, guess it by value & IwsType
            vts = null;
            // InternalWriteExpressionData only calls with a non-null reference expression, so from
            // there this fallback is reached only when its ExpressionValue is null.
            switch (dataToWrite.IwsDataType) {
                case IwsDataType.Boolean: {
                    bool boolValue;

                    if (bool.TryParse(dataToWrite.Value, out boolValue)) {
                        DataValue dataValue = new DataValue(boolValue);
                        vts = new VTS {
                            ValueInternal = dataValue,
                            TimestampInternal = TimeProviderService.Now
                        };
                    }

                    break;
                }
                case IwsDataType.Int: {
                    int intValue;

                    if (int.TryParse(dataToWrite.Value, out intValue)) {
                        DataValue dataValue = new DataValue(intValue);
                        vts = new VTS {
                            ValueInternal = dataValue,
                            TimestampInternal = TimeProviderService.Now
                        };
                    }

                    break;
                }
                case IwsDataType.UInt: {
                    uint uintValue;

                    if (uint.TryParse(dataToWrite.Value, out uintValue)) {
                        DataValue dataValue = new DataValue(uintValue);
                        vts = new VTS {
                            ValueInternal = dataValue,
                            TimestampInternal = TimeProviderService.Now
                        };
                    }

                    break;
                }
                case IwsDataType.Int64: {
                    long int64Value;

                    if (long.TryParse(dataToWrite.Value, out int64Value)) {
                        DataValue dataValue = new DataValue(int64Value);
                        vts = new VTS {
                            ValueInternal = dataValue,
                            TimestampInternal = TimeProviderService.Now
                        };
                    }

                    break;
                }
                case IwsDataType.UInt64: {
                    ulong uint64Value;

                    if (ulong.TryParse(dataToWrite.Value, out uint64Value)) {
                        DataValue dataValue = new DataValue(uint64Value);
                        vts = new VTS {
                            ValueInternal = dataValue,
                            TimestampInternal = TimeProviderService.Now
                        };
                    }

                    break;
                }
                case IwsDataType.DateTime: {
                    DateTime datetimeValue;

                    if (DateTime.TryParse(
                        dataToWrite.Value,
                        out datetimeValue
                    )) {
                        DataValue dataValue = new DataValue(datetimeValue);
                        vts = new VTS {
                            ValueInternal = dataValue,
                            TimestampInternal = TimeProviderService.Now
                        };
                    }

                    break;
                }
                case IwsDataType.Real: {
                    double dblValue;

                    if (double.TryParse(dataToWrite.Value, out dblValue)) {
                        DataValue dataValue = new DataValue(dblValue);
                        vts = new VTS {
                            ValueInternal = dataValue,
                            TimestampInternal = TimeProviderService.Now
                        };
                    }

                    break;
                }
                case IwsDataType.String: {
                    DataValue dataValue = new DataValue(dataToWrite.Value);
                    vts = new VTS {
                        ValueInternal = dataValue,
                        TimestampInternal = TimeProviderService.Now
                    };

                    break;
                }
            }

            return vts;
        }

        /// <summary>
        /// Writes the client's value to what the locator names: an expression of the graphic
        /// ("s:[2,0],i:[4,15]") or a reference ("a:[Tank1],v:[me.Level]"). A user input
        /// animation's expression takes only values TransformValue accepts, and shows the write as
        /// pending until the new value comes. False when the locator names no reference or the value
        /// is refused.
        /// </summary>
        private bool InternalWriteExpressionData(string locator, ExpressionData dataToWrite) {
            RuntimeDataSupport.Expression expression = null;
            MatchCollection matches = exprRegex.Matches(locator);

            // Expression locator: the expression is found through the element path; a bad path
            // leaves it null and the write fails.
            if (matches.Count > 0) {
                Queue<string> indexes = new Queue<string>(
                    matches[0].Groups[1].Value.Split(new[] {','})
                );
                expression = GetExpression(this, indexes, matches[0].Groups[3].Value);
            } else {
                // Reference locator: me in the reference is replaced by the object name, so
                // "a:[Tank1],v:[me.Level]" writes Tank1.Level; with an empty a:[] the reference is
                // used as written. The ReferenceExpression made here is temporary and gets no
                // notification.
                matches = exprReferenceRegex.Matches(locator);
                if (matches.Count > 0) {
                    string me = matches[0].Groups[1].Value;
                    string reference = matches[0].Groups[2].Value;
                    Reference externalRef = GetExternalReference(
                        string.IsNullOrEmpty(me) ? reference : exprMeRegex.Replace(reference, me),
                        null
                    );
                    expression = new ReferenceExpression {
                        Reference = externalRef,
                        ExpressionVTS = externalRef.ReferenceVTS
                    };
                }
            }

            ReferenceExpression referenceExpression = expression as ReferenceExpression;
            VTS vts = null;
            // TransformValue gets null when the expression is not owned by a user input animation,
            // and then accepts the value unchanged.
            if (referenceExpression != null &&
                TransformValue(
                    expression.GetNotifyableItem() as Animator.UserInputAnimation,
                    dataToWrite,
                    expression
                )) {
                vts = CreateVTS(dataToWrite, referenceExpression);
            }

            // Any status other than WriteNoStatus, or no VTS at all (unmatched locator, refused or
            // unparsable value), counts as a failed write; SetVTS is not called without a VTS.
            if (vts == null ||
                referenceExpression.Reference.SetVTS(vts) !=
                ElleLix.RuntimeData.RuntimeDataContracts.WriteOperationStatus.WriteNoStatus) {
                MADiagnostics.LogTrace(
                    string.Format(CultureInfo.CurrentCulture,
                        DiagnosticsResources.Runtime_FailedWriteValueBack,
                        locator
                    )
                );
                return false;
            }

            // Only after a successful write is the owning animation marked pending and reapplied.
            UpdateAnimationByExpression(expression);
            return true;
        }
        #endregion

        #region Attach Expression Notification

        /// <summary>
        /// Binds one client locator to one expression. A custom property notification already on
        /// the expression gets the new locator and is registered with its CustomPropertyInfo so its
        /// other object references keep being served; then the expression's notification is
        /// replaced in every case, so the latest subscription decides the reported locator. Returns
        /// false only when the path resolves to no expression.
        /// </summary>
        private bool AttachNotification(
            GraphicContainer container,
            Queue<string> eleIndexs,
            string exprIndex,
            string locator
        ) {
            // Get target expression and Attach notification.
            RuntimeDataSupport.Expression expr = GetExpression(
                container,
                eleIndexs,
                exprIndex
            );
            if (expr == null) {
                MADiagnostics.LogTrace(
                    String.Format(
                        CultureInfo.CurrentCulture,
                        DiagnosticsResources.FailedToSearchExpression,
                        locator
                    )
                );
                return false;
            }

            if (expr.Notification != null) {
                MACustomPropertyDataChange cpNotification = expr.Notification
                                                             as
                                                                 MACustomPropertyDataChange;

                if (cpNotification != null) {
                    cpNotification.Locator = locator;
                    //Suport multiple object reference
                    cpNotification.CustomPropertyInfo.AddNotification(
                        cpNotification
                    );
                }
            }

            expr.Notification = new MAModel.MAExpressionDataChange(
                locator,
                expr,
                this
            );
            if (IsExpressionRequiresNotifyInitialValue(expr) &&
                !dirtyExpressions.ContainsKey(locator)) {
                dirtyExpressions.Add(locator, expr);
            }

            return true;
        }

        /// <summary>
        /// Takes one queue entry per level. At the last entry the element there must exist, but the
        /// expression index is looked up in this container's ExpressionTable: for "s:[3],i:[4,12]"
        /// element 3 must exist and expression 12 of the container is returned. Groups continue
        /// with group.Container and the child list, symbols with the symbol's own container; other
        /// elements with entries left give null.
        /// </summary>
        private RuntimeDataSupport.Expression GetExpression(
            GraphicContainer container,
            Queue<string> eleIndexs,
            string exprIndex
        ) {
            GraphicElementsTable eleTable
                = container
                    .GetTable(TableType.Model_GraphicElementsTable)
                      as GraphicElementsTable;
            ExpressionTable exprTable
                = container.GetTable(TableType.ExpressionTable) as
                    ExpressionTable;

            if (eleTable == null || eleTable.Items == null) {
                return null;
            }

            string eleIdx = eleIndexs.Dequeue();
            int idx = 0;
            if (!int.TryParse(eleIdx, out idx) ||
                idx >= eleTable.Items.Length)
                return null;

            GraphicElement ele = eleTable.Items[idx];
            if (ele == null) {
                return null;
            }

            if (eleIndexs.Count > 0) {
                GroupElement group = ele as GroupElement;

                if (group != null) {
                    return GetExpression(
                        group.Container,
                        group.ChildGraphicElements,
                        eleIndexs,
                        exprIndex
                    );
                }


                SymbolElement symbol = ele as SymbolElement;

                if (symbol != null) {
                    return GetExpression(
                        symbol.SymbolContainer,
                        eleIndexs,
                        exprIndex
                    );
                }

                return null;
            }

            // An index past the end of the table gives null; a non-numeric one cannot come through
            // exprRegex, whose index group is digits only.
            int exIdx = 0;
            if (!int.TryParse(exprIndex, out exIdx) ||
                exIdx >= exprTable.Count)
                return null;

            return exprTable.GetItem(exIdx);
        }

        /// <summary>
        /// Same walk over a group's child elements; the expression table comes from the group's
        /// container.
        /// </summary>
        private RuntimeDataSupport.Expression GetExpression(
            GraphicContainer container,
            GraphicElement[] elements,
            Queue<string> eleIndexs,
            string exprIndex
        ) {
            ExpressionTable exprTable
                = container.GetTable(TableType.ExpressionTable) as
                    ExpressionTable;


            string eleIdx = eleIndexs.Dequeue();
            int idx = 0;
            if (!int.TryParse(eleIdx, out idx) || idx >= elements.Length)
                return null;

            GraphicElement ele = elements[idx];
            if (ele == null) {
                return null;
            }

            if (eleIndexs.Count > 0) {
                GroupElement group = ele as GroupElement;

                if (group != null) {
                    return GetExpression(
                        group.Container,
                        group.ChildGraphicElements,
                        eleIndexs,
                        exprIndex
                    );
                }

                SymbolElement symbol = ele as SymbolElement;

                if (symbol != null) {
                    return GetExpression(
                        symbol.SymbolContainer,
                        eleIndexs,
                        exprIndex
                    );
                }

                return null;
            }

            int exIdx = 0;
            if (!int.TryParse(exprIndex, out exIdx) ||
                exIdx >= exprTable.Count)
                return null;

            return exprTable.GetItem(exIdx);
        }

        /// <summary>
        /// Creates the initial expression data for a locator. For value display and user input
        /// animations the formatted text of the element is used as value.
        /// </summary>
        /// <param name="locator">locator of expression</param>
        /// <param name="expression">expression which need to get value</param>
        /// <returns></returns>
        private static
            ExpressionData CreateInitializeExpressionData(
                string locator,
                RuntimeDataSupport.Expression expression
            ) {
            if (string.IsNullOrEmpty(locator) || expression == null) {
                return GetEmptyExpression(locator);
            }

            ExpressionData expData = new ExpressionData(
                locator,
                expression
            );

            Animator.Animation animation =
                expression.GetNotifyableItem()
                    as Animator.Animation;

            if (animation is Animator.ValueDisplayAnimation ||
                animation is Animator.UserInputAnimation) {
                MAApp
                    .ConsoleWriteLine(() =>
                            "Expression is used by " +
                            animation.GraphicElement
                                .GetHierarchyNameForScript() +
                            " ValueDisplayAnimation."
                    );

                // Only the value is replaced: locator, status and timestamp stay those of the
                // expression, and a null formatted text leaves the raw value.
                string fixedValue =
                    GetFormattedExpressionValue(animation) as
                        string;

                if (fixedValue != null) {
                    expData.Value = fixedValue;
                }
            }

            return expData;
        }

        /// <summary>
        /// Attach notification for all expression in container
        /// </summary>
        /// <param name="container"> container </param>
        private void AttachNotification(GraphicContainer container) {
            // For each element and each animation whose ElementID matches, every non-negative
            // expression index gets a notification whose locator comes from elementIdxStack.
            // Reverse yields root-first order: with 2 pushed and then 0, expression 15 gets
            // "s:[2,0],i:[4,15]". Existing notifications are replaced. Groups continue on the same
            // stack with their child list, symbols with their own container; each level pops its
            // index on leaving.
            GraphicElementsTable eleTable
                = container
                    .GetTable(TableType.Model_GraphicElementsTable)
                      as GraphicElementsTable;
            AnimationTable animations
                = container.GetTable(TableType.AnimationsTable)
                      as AnimationTable;
            ExpressionTable exprTable
                = container.GetTable(TableType.ExpressionTable) as
                    ExpressionTable;

            if (eleTable == null || eleTable.Items == null) {
                return;
            }

            for (
                int elementCount = eleTable.Items.Length,
                    elementIndex = 0;
                elementIndex < elementCount;
                elementIndex++) {
                GraphicElement ge = eleTable.Items[elementIndex];
                elementIdxStack.Push(elementIndex);

                IEnumerable<Animator.Animation> animationItems
                    = from x in animations.Items
                      where x.ElementID == ge.ElementID
                      select x;

                for (
                    int index = 0,
                        count = animationItems.Count();
                    index < count;
                    index++) {
                    Animator.Animation anim
                        = animationItems.ToList()[index];

                    var eleIdx = string.Join(
                        ",",
                        elementIdxStack.Reverse().ToArray()
                    );

                    for (
                        int i = 0,
                            exprCount
                                = anim.ExpressionList.Count;
                        i < exprCount;
                        i++) {
                        // Negative entries are skipped, the same rule the point animation pairs
                        // follow.
                        if (anim.ExpressionList[i] >= 0) {
                            string locator
                                = $"s:[{eleIdx}],i:[4,{anim.ExpressionList[i]}]";
                            RuntimeDataSupport.Expression expr
                                = exprTable.GetItem(
                                    anim.ExpressionList[i]
                                );

                            expr.Notification
                                = new MAModel
                                    .MAExpressionDataChange(
                                        locator,
                                        expr,
                                        this
                                    );
                        }
                    }
                }

                GroupElement group = ge as GroupElement;
                if (group != null) {
                    AttachNotification(
                        group.Container,
                        group.ChildGraphicElements
                    );
                }

                SymbolElement symbolEle = eleTable.GetTableItem(elementIndex)
                                              as SymbolElement;

                if (symbolEle != null) {
                    AttachNotification(symbolEle.SymbolContainer);
                }

                elementIdxStack.Pop();
            }
        }

        /// <summary>
        /// Attach notification for all expression in container
        /// </summary>
        /// <param name="container"> container </param>
        /// <param name="elements"> elements in container </param>
        private
            void AttachNotification(
                GraphicContainer container,
                GraphicElement[] elements
            ) {
            // Same wiring for a group's child elements, continuing the path already on
            // elementIdxStack.
            AnimationTable animations
                = container.GetTable(TableType.AnimationsTable)
                      as AnimationTable;
            ExpressionTable exprTable
                = container.GetTable(TableType.ExpressionTable) as
                    ExpressionTable;


            for (
                int elementCount = elements.Length,
                    elementIndex = 0;
                elementIndex < elementCount;
                elementIndex++) {
                GraphicElement ge = elements[elementIndex];
                elementIdxStack.Push(elementIndex);
                IEnumerable<Animator.Animation> animationItems
                    = from x in animations.Items
                      where x.ElementID == ge.ElementID
                      select x;

                for (
                    int index = 0,
                        count = animationItems.Count();
                    index < count;
                    index++) {
                    Animator.Animation anim
                        = animationItems.ToList()[index];

                    var eleIdx = string.Join(
                        ",",
                        elementIdxStack.Reverse().ToArray()
                    );

                    for (
                        int i = 0,
                            exprCount
                                = anim.ExpressionList.Count;
                        i < exprCount;
                        i++) {
                        if (anim.ExpressionList[i] >= 0) {
                            string locator
                                = $"s:[{eleIdx}],i:[4,{anim.ExpressionList[i]}]";
                            RuntimeDataSupport.Expression expr
                                = exprTable.GetItem(
                                    anim.ExpressionList[i]
                                );

                            expr.Notification
                                = new MAModel
                                    .MAExpressionDataChange(
                                        locator,
                                        expr,
                                        this
                                    );
                        }
                    }
                }

                GroupElement group = ge as GroupElement;
                if (group != null) {
                    AttachNotification(
                        group.Container,
                        group.ChildGraphicElements
                    );
                }

                SymbolElement symbolEle = elements[elementIndex]
                                              as SymbolElement;

                if (symbolEle != null) {
                    AttachNotification(symbolEle.SymbolContainer);
                }

                elementIdxStack.Pop();
            }
        }

        /// <summary>
        /// Subscribes a reference locator once per reference text. Empty locators and the task name
        /// are refused, and a subscriber is required. For "a:[Tank1],v:[me.Level]" the reference
        /// Tank1.Level is upper-cased in the current culture and compared with those already
        /// subscribed. The first time, a ReferenceExpression is registered with the external
        /// reference, reports under the full original locator, and NotifyExpressionChange sends the
        /// current value at once. A repeat, or a locator not in reference form, returns true
        /// without sending anything.
        /// </summary>
        private bool InternalSubscribeReference(string locator) {
            if (string.IsNullOrEmpty(locator) ||
                string.Equals(
                    locator,
                    MobileAccessTaskName,
                    StringComparison.OrdinalIgnoreCase
                )) {
                return false;
            }

            MAApp
                .ConsoleWriteLine(() =>
                    "subscribe reference:" + locator
                );

            if (subscriber == null) {
                MADiagnostics.LogTrace(
                    String.Format(
                        CultureInfo.CurrentCulture,
                        DiagnosticsResources.FailedToSubscribeReference,
                        locator
                    )
                );

                return false;
            }

            MatchCollection matches = exprReferenceRegex.Matches(locator);

            if (matches.Count > 0) {
                string me = matches[0].Groups[1].Value;
                string reference = matches[0].Groups[2].Value;
                string formated = reference;
                if (!string.IsNullOrEmpty(me)) {
                    formated = exprMeRegex.Replace(reference, me);
                }

                if (!referenceNames.Exists(
                    x =>
                        x == formated.ToUpper(CultureInfo.CurrentCulture)
                )) {
                    referenceNames.Add(
                        formated.ToUpper(CultureInfo.CurrentCulture)
                    );
                    var externalRef = GetExternalReference(formated, null);
                    ReferenceExpression referenceExpression
                        = new ReferenceExpression {
                            Reference = externalRef,
                            ExpressionVTS = externalRef.ReferenceVTS
                        };
                    externalRef.RuntimeAddNotification(referenceExpression);
                    referenceExpression.Notification
                        = new MAExpressionDataChange(
                            locator,
                            referenceExpression,
                            this
                        );

                    referenceExpression.NotifyExpressionChange();
                } else {
                    return true;
                }
            }

            return true;
        }

        #endregion

        #region Get Expression

        /// <summary>
        /// Same walk as GetExpression, but the last index selects from the container's
        /// AnimationsTable; used by ExecuteAnimation.
        /// </summary>
        private
            Animator.Animation GetAnimation(
                GraphicContainer container,
                Queue<string> eleIndexs,
                string animationIndex
            ) {
            GraphicElementsTable eleTable
                = container
                    .GetTable(TableType.Model_GraphicElementsTable)
                      as GraphicElementsTable;
            AnimationTable animTable
                = container.GetTable(TableType.AnimationsTable)
                      as AnimationTable;

            if (eleTable == null || eleTable.Items == null) {
                return null;
            }

            string eleIdx = eleIndexs.Dequeue();
            int idx = 0;
            if (!int.TryParse(eleIdx, out idx) ||
                idx >= eleTable.Items.Length)
                return null;

            GraphicElement ele = eleTable.Items[idx];
            if (ele == null) {
                return null;
            }

            if (eleIndexs.Count > 0) {
                GroupElement group = ele as GroupElement;

                if (group != null) {
                    return GetAnimation(
                        group.Container,
                        group.ChildGraphicElements,
                        eleIndexs,
                        animationIndex
                    );
                }

                SymbolElement symbol = ele as SymbolElement;

                if (symbol != null) {
                    return GetAnimation(
                        symbol.SymbolContainer,
                        eleIndexs,
                        animationIndex
                    );
                }

                return null;
            }

            int animIdx = 0;
            if (!int.TryParse(animationIndex, out animIdx) ||
                animIdx >= animTable.Count)
                return null;

            return animTable.GetItem(animIdx);
        }

        /// <summary>
        /// Group-children variant; the animation table comes from the group's container.
        /// </summary>
        private
            Animator.Animation GetAnimation(
                GraphicContainer container,
                GraphicElement[] elements,
                Queue<string> eleIndexs,
                string animationIndex
            ) {
            AnimationTable animTable
                = container.GetTable(TableType.AnimationsTable)
                      as AnimationTable;


            string eleIdx = eleIndexs.Dequeue();
            int idx = 0;
            if (!int.TryParse(eleIdx, out idx) || idx >= elements.Length)
                return null;

            GraphicElement ele = elements[idx];
            if (ele == null) {
                return null;
            }

            if (eleIndexs.Count > 0) {
                GroupElement group = ele as GroupElement;

                if (group != null) {
                    return GetAnimation(
                        group.Container,
                        group.ChildGraphicElements,
                        eleIndexs,
                        animationIndex
                    );
                }

                SymbolElement symbol = ele as SymbolElement;

                if (symbol != null) {
                    return GetAnimation(
                        symbol.SymbolContainer,
                        eleIndexs,
                        animationIndex
                    );
                }

                return null;
            }

            int animIdx = 0;
            if (!int.TryParse(animationIndex, out animIdx) ||
                animIdx >= animTable.Count)
                return null;

            return animTable.GetItem(animIdx);
        }

        #endregion

        #region private

        /// <summary>
        /// Logs the caller's member name, filled in by CallerMemberName, with the message and then
        /// the stack trace; it never rethrows, so callers continue or return their fallback after
        /// it.
        /// </summary>
        protected static void HandleException(
            Exception ex,
            [System.Runtime.CompilerServices.CallerMemberName] string caller =
                ""
        ) {
            MADiagnostics.LogTrace(
                string.Format(
                    CultureInfo.CurrentCulture,
                    DiagnosticsResources.Runtime_CellerFailed,
                    caller,
                    ex.Message
                )
            );
            MADiagnostics.LogTrace(ex.StackTrace);
        }

        /// <summary>
        /// Get empty expression
        /// </summary>
        /// <param name="locator">locator of expression</param>
        /// <returns>An ExpressionData with empty data</returns>
        private static ExpressionData GetEmptyExpression(string locator) {
            // Answer for locators that resolve to nothing: empty text, not good, status
            // Int32.MaxValue, the current local time and type Empty, under the caller's locator.
            MADiagnostics.LogTrace(
                string.Format(
                    CultureInfo.CurrentCulture,
                    DiagnosticsResources.Runtime_ReturnEmpty,
                    locator
                )
            );

            return new ExpressionData(
                locator,
                string.Empty,
                false,
                Int32.MaxValue,
                DateTime.Now,
                IwsDataType.Empty
            );
        }

        /// <summary>
        /// No navigation support here: every name gives an empty string.
        /// </summary>
        public string GetNavigationNode(string name) {
            return string.Empty;
        }

        /// <summary>
        /// Explicit interface member; forwards the new owning object unchanged to the base
        /// SetOwningObject.
        /// </summary>
        void IMAContainer.SetOwningObject(string newOwningObject) {
            base.SetOwningObject(newOwningObject);
        }

        #endregion
    }
}
