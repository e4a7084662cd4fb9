namespace ElleLix.Visualization.Graphics.Model
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading;
    using ElleLix.Client.HostContracts;
    using ElleLix.Visualization.Graphics.Common;
    using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;
    using ElleLix.Visualization.Services.RuntimeData.TableBase;

    /// <summary>
    /// A display loaded at runtime: the graphic of a display file, the references its expressions
    /// make to data connections, and the application of its animations as their data changes. The
    /// references are subscribed once data starts; data changes are handed to the
    /// <see cref="SyncScriptExecuted"/> handlers to be applied on their thread (without one they are
    /// applied at once).
    /// </summary>
    public class DisplayContainer : GraphicContainer
    {
        private readonly Dictionary<string, Reference> references = new Dictionary<string, Reference>(StringComparer.OrdinalIgnoreCase);
        private readonly List<Reference> subscriptionGroups = new List<Reference>();
        private int pendingActions;
        private bool dataStarted;
        private uint sessionId;

        public DisplayContainer(IBoundsCalculator boundsCalculator)
        {
            this.BoundsCalculator = boundsCalculator;
            this.DispatcherCancellationTokenSource = new RenewableCancellationTokenSource();
        }

        /// <summary>
        /// Receives each action to be run on the display's own thread.
        /// </summary>
        public event Action<Action> SyncScriptExecuted;

        /// <summary>
        /// Gets or sets the longest time, in milliseconds, to wait for the display's actions to run.
        /// </summary>
        public static int ScriptExecutionTimeout { get; set; }

        public IBoundsCalculator BoundsCalculator { get; }

        /// <summary>
        /// Gets or sets the connection of references written without one.
        /// </summary>
        public string GalaxyName { get; set; }

        public object HistorianSubscriptionProvider { get; set; }

        public IUserLogOnOperations UserAuthentication { get; set; }

        /// <summary>
        /// Gets or sets the check of reference strings; null checks none.
        /// </summary>
        public ReferenceValidator ReferenceValidator { get; set; }

        public string SymbolReferenceName { get; set; }

        /// <summary>
        /// Gets or sets the object "me." in references stands for.
        /// </summary>
        public string OwningObject { get; set; }

        public ILayoutHelper LayoutHelper { get; set; }

        public CancellationToken RenderTaskCancellationToken { get; set; }

        public RenewableCancellationTokenSource DispatcherCancellationTokenSource { get; }

        /// <summary>
        /// Gets the references subscribed for the display; null before a display is loaded.
        /// </summary>
        public ICollection<Reference> SubscriptionGroups
        {
            get { return this.VisualElementReference != null ? this.subscriptionGroups : null; }
        }

        /// <summary>
        /// Gets the display file loaded; null before a load.
        /// </summary>
        public string VisualElementReference { get; private set; }

        public void Load(IGraphicCacheManager graphicCacheManager, string fileName)
        {
            this.Load(graphicCacheManager, fileName, 0);
        }

        /// <summary>
        /// Loads the display file; its references use the connections of the session
        /// <paramref name="sessionIdentifier"/> (0 for the shared ones).
        /// </summary>
        public void Load(IGraphicCacheManager graphicCacheManager, string fileName, uint sessionIdentifier)
        {
            this.ReleaseData();
            this.sessionId = sessionIdentifier;
            this.Build(graphicCacheManager, graphicCacheManager.GetGraphic(fileName));
            this.VisualElementReference = fileName;
        }

        /// <summary>
        /// Applies every animation once the display is loaded.
        /// </summary>
        public void PostLoad()
        {
            this.ApplyAnimations(false);
        }

        /// <summary>
        /// Subscribes the display's references; those made later are subscribed as they are made.
        /// </summary>
        public void StartDataAndScripting(object parameters)
        {
            Reference[] toSubscribe;
            lock (this.references)
            {
                this.dataStarted = true;
                toSubscribe = new Reference[this.references.Count];
                this.references.Values.CopyTo(toSubscribe, 0);
            }

            foreach (Reference reference in toSubscribe)
            {
                this.Subscribe(reference);
            }
        }

        /// <summary>
        /// Shows the display in <paramref name="culture"/> (null: the current culture) and applies
        /// the animations again.
        /// </summary>
        public void SwitchLocale(CultureInfo culture)
        {
            this.Culture = culture ?? CultureInfo.CurrentCulture;
            this.ApplyAnimations(false);
        }

        /// <summary>
        /// Waits, at most <see cref="ScriptExecutionTimeout"/> ms, until the actions the display of
        /// that name handed out have run.
        /// </summary>
        public void WaitForAllTasks(string symbolReferenceName)
        {
            if (!string.Equals(symbolReferenceName, this.SymbolReferenceName ?? string.Empty, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            SpinWait.SpinUntil(() => Volatile.Read(ref this.pendingActions) == 0, ScriptExecutionTimeout);
        }

        public void SetOwningObject(string newOwningObject)
        {
            this.OwningObject = newOwningObject;
        }

        /// <summary>
        /// The display's reference to "connection:item" ("item" alone uses <see cref="GalaxyName"/>;
        /// "me." stands for <see cref="OwningObject"/>). One reference is made per item and display.
        /// </summary>
        public override Reference GetExternalReference(string reference, GraphicElement element)
        {
            string text = reference.StartsWith("me.", StringComparison.OrdinalIgnoreCase) ? this.OwningObject + reference.Substring(2) : reference;
            if (this.ReferenceValidator != null && !this.ReferenceValidator.IsValid(text))
            {
                throw new ArgumentException("Not a valid reference: " + reference);
            }

            int separator = text.IndexOf(':');
            string connectionString = separator < 0 ? this.GalaxyName : text.Substring(0, separator);
            string item = text.Substring(separator + 1);
            Reference result;
            bool subscribe;
            lock (this.references)
            {
                string key = connectionString + ":" + item;
                if (this.references.TryGetValue(key, out result))
                {
                    return result;
                }

                result = new Reference(connectionString, item, this.sessionId);
                this.references.Add(key, result);
                subscribe = this.dataStarted;
            }

            if (subscribe)
            {
                this.Subscribe(result);
            }

            return result;
        }

        /// <summary>
        /// Hands the application of the changed animations to the display's thread.
        /// </summary>
        public override void OnDataChange(ChangePriority priority = ChangePriority.Normal)
        {
            Action<Action> handlers = this.SyncScriptExecuted;
            if (handlers == null)
            {
                this.ApplyAnimations(true);
                return;
            }

            Interlocked.Increment(ref this.pendingActions);
            handlers(() =>
            {
                try
                {
                    this.ApplyAnimations(true);
                }
                finally
                {
                    Interlocked.Decrement(ref this.pendingActions);
                }
            });
        }

        /// <summary>
        /// Ends the subscriptions of the display's references and releases its expressions.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ReleaseData();
            }

            base.Dispose(disposing);
        }

        private void ReleaseData()
        {
            Reference[] subscribed;
            lock (this.references)
            {
                subscribed = this.subscriptionGroups.ToArray();
                this.subscriptionGroups.Clear();
                this.references.Clear();
                this.dataStarted = false;
            }

            foreach (Reference reference in subscribed)
            {
                reference.Unsubscribe();
            }

            foreach (Expression expression in this.AllExpressions())
            {
                expression.Dispose();
            }
        }

        private void Subscribe(Reference reference)
        {
            lock (this.references)
            {
                if (this.subscriptionGroups.Contains(reference))
                {
                    return;
                }

                this.subscriptionGroups.Add(reference);
            }

            reference.Subscribe();
        }
    }
}
