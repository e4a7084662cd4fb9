/*
 * Keeps the alarm border, blink state and per-severity counts for one alarm, in a form WPF can
 * bind to. Setting Reference releases any earlier alarm data, gets new data from a shared provider
 * and listens for its changes. Each change clears the cached border type, raises change
 * notifications for every bound property, and moves the instance into the static blink set that
 * matches its border's blink speed. Three static handlers are subscribed when the first instance
 * is built. On each timer tick they push the blink status into every instance in their set, which
 * switches Stroke between its normal and blink brushes. Dispose undoes this: it releases the data,
 * leaves the blink sets and unsubscribes the handlers once the count falls to zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using ElleLix.Client.CommonCore;
using ElleLix.Client.ViewApp;
using ElleLix.Diagnostics;
using ElleLix.Services.BlinkTimer;
using ElleLix.Visualization.GlobalSettings.StyleTypes;

namespace ElleLix.Client.ProcessControlsInt.AlarmAdorner
{
    /// <summary>
    /// View model for Alarm Adorners
    /// Use Reference to bind to an alarm and AlarmFilter to add/remove types of alarms.
    /// </summary>
    public class AlarmAdornerVM : Disposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Blink sets shared by all instances. UpdateBlinking keeps each instance in at most one of
        /// them, the one matching its current BlinkSpeed. Each set is also used as its own lock
        /// object.
        /// </summary>
        private static readonly HashSet<AlarmAdornerVM> SlowBlinkingInstances = new HashSet<AlarmAdornerVM>();
        private static readonly HashSet<AlarmAdornerVM> MediumBlinkingInstances = new HashSet<AlarmAdornerVM>();
        private static readonly HashSet<AlarmAdornerVM> FastBlinkingInstances = new HashSet<AlarmAdornerVM>();

        /// <summary>
        /// Serializes swapping and releasing AlarmData between the Reference setter and Dispose.
        /// </summary>
        private static readonly object LockObject = 1;

        /// <summary>
        /// Cached result of GetAlarmBorderType. Null means it is out of date; RaiseTotalsChanged
        /// resets it on every data change.
        /// </summary>
        private AlarmBorderType? borderType;

        /// <summary>
        /// Current blink phase, written by the static timer handlers through BlinkState.
        /// </summary>
        private bool blinkState;

        /// <summary>
        /// Count of constructed instances. The constructor subscribes the static handlers when this
        /// goes from 0 to 1, and Dispose unsubscribes them when it returns to 0.
        /// </summary>
        private static int viewModelCount;

        /// <summary>
        /// Handler for blink timer service
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">Blink event arguments</param>
        private static void SlowBlinkEventHandler(object sender, BlinkEventArgs args)
        {
            // Holding the set's lock stops UpdateBlinking and Dispose from adding or removing
            // members while the loop runs. Each assignment raises PropertyChanged for Stroke on
            // that instance.
            lock (SlowBlinkingInstances)
            {
                foreach (var instance in SlowBlinkingInstances)
                {
                    instance.BlinkState = args.BlinkStatus;
                }
            }
        }

        /// <summary>
        /// Handler for blink timer service
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">Blink event arguments</param>
        private static void MediumBlinkEventHandler(object sender, BlinkEventArgs args)
        {
            lock (MediumBlinkingInstances)
            {
                foreach (var instance in MediumBlinkingInstances)
                {
                    instance.BlinkState = args.BlinkStatus;
                }
            }
        }

        /// <summary>
        /// Handler for blink timer service
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="args">Blink event arguments</param>
        private static void FastBlinkEventHandler(object sender, BlinkEventArgs args)
        {
            lock (FastBlinkingInstances)
            {
                foreach (var instance in FastBlinkingInstances)
                {
                    instance.BlinkState = args.BlinkStatus;
                }
            }
        }

        private AlarmBorderType BorderType
        {
            get
            {
                // Computed on first read after a reset, so every Stroke* and brush getter in one
                // refresh reads the same value.
                if (borderType == null)
                {
                    borderType = GetAlarmBorderType();
                }

                return borderType.Value;
            }
        }

        /// <summary>
        /// Picks the first match in a fixed order: unacknowledged, then acknowledged, then
        /// returned, with severity 1 before 4 in each group. Example: the filter includes unacked
        /// and acked, and the data has 0 unacked, 3 acked severity 2 and 1 acked severity 4, so the
        /// result is AckSeverity2.
        /// </summary>
        [SuppressMessage(
            "Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "Simple selection of one of 12 borders. Individual methods do not serve an independent purpose.")]
        private AlarmBorderType GetAlarmBorderType()
        {
            if (AlarmData == null)
            {
                // With no alarm bound there is no border type; this is also the state before
                // Reference is first set.
                return AlarmBorderType.None;
            }

            // Each state and each severity must be enabled in AlarmFilter, and the count must be
            // positive, before it can pick the border.
            if (AlarmFilter.IncludeUnacked)
            {
                if (AlarmFilter.IncludeSeverity1 && AlarmData.Severity1UnackedTotal > 0)
                {
                    return AlarmBorderType.UnackSeverity1;
                }

                if (AlarmFilter.IncludeSeverity2 && AlarmData.Severity2UnackedTotal > 0)
                {
                    return AlarmBorderType.UnackSeverity2;
                }

                if (AlarmFilter.IncludeSeverity3 && AlarmData.Severity3UnackedTotal > 0)
                {
                    return AlarmBorderType.UnackSeverity3;
                }

                if (AlarmFilter.IncludeSeverity4 && AlarmData.Severity4UnackedTotal > 0)
                {
                    return AlarmBorderType.UnackSeverity4;
                }
            }

            if (AlarmFilter.IncludeAcked)
            {
                if (AlarmFilter.IncludeSeverity1 && AlarmData.Severity1AckedTotal > 0)
                {
                    return AlarmBorderType.AckSeverity1;
                }

                if (AlarmFilter.IncludeSeverity2 && AlarmData.Severity2AckedTotal > 0)
                {
                    return AlarmBorderType.AckSeverity2;
                }

                if (AlarmFilter.IncludeSeverity3 && AlarmData.Severity3AckedTotal > 0)
                {
                    return AlarmBorderType.AckSeverity3;
                }

                if (AlarmFilter.IncludeSeverity4 && AlarmData.Severity4AckedTotal > 0)
                {
                    return AlarmBorderType.AckSeverity4;
                }
            }

            if (AlarmFilter.IncludeReturn)
            {
                if (AlarmFilter.IncludeSeverity1 && AlarmData.Severity1RtnTotal > 0)
                {
                    return AlarmBorderType.RtnSeverity1;
                }

                if (AlarmFilter.IncludeSeverity2 && AlarmData.Severity2RtnTotal > 0)
                {
                    return AlarmBorderType.RtnSeverity2;
                }

                if (AlarmFilter.IncludeSeverity3 && AlarmData.Severity3RtnTotal > 0)
                {
                    return AlarmBorderType.RtnSeverity3;
                }

                if (AlarmFilter.IncludeSeverity4 && AlarmData.Severity4RtnTotal > 0)
                {
                    return AlarmBorderType.RtnSeverity4;
                }
            }

            // Nothing enabled has a positive count, so there is no border.
            return AlarmBorderType.None;
        }

        /// <summary>Gets the stroke dash array.</summary>
        public System.Windows.Media.DoubleCollection StrokeDashArray
        {
            // The table is indexed by the enum's integer value, so its entries must line up with
            // AlarmBorderType's values, including None.
            get { return AlarmBorderInfo.AlarmBorderInfos[(int)BorderType].StrokeDashArray; }
        }

        /// <summary>Gets the stroke dash offset.</summary>
        public double StrokeDashOffset
        {
            get { return AlarmBorderInfo.AlarmBorderInfos[(int)BorderType].StrokeDashOffset; }
        }

        /// <summary>Gets the start line cap.</summary>
        public System.Windows.Media.PenLineCap StrokeStartLineCap
        {
            get { return AlarmBorderInfo.AlarmBorderInfos[(int)BorderType].StrokeStartLineCap; }
        }

        /// <summary>Gets the end line cap.</summary>
        public System.Windows.Media.PenLineCap StrokeEndLineCap
        {
            get { return AlarmBorderInfo.AlarmBorderInfos[(int)BorderType].StrokeEndLineCap; }
        }

        public double StrokeThickness
        {
            get { return AlarmBorderInfo.AlarmBorderInfos[(int)BorderType].StrokeThickness; }
        }

        public System.Windows.Media.Brush Stroke
        {
            get
            {
                // Both brushes come from the same border table entry; only the current blink phase
                // decides which one is returned.
                return BlinkState ? this.BlinkStroke : this.NormalStroke;
            }
        }

        private bool BlinkState
        {
            get
            {
                return blinkState;
            }

            set
            {
                // The setter does not check whether the value changed, so each timer tick raises a
                // Stroke notification for every instance in the set.
                blinkState = value;

                this.OnPropertyChanged("Stroke");
            }
        }

        private System.Windows.Media.Brush NormalStroke
        {
            get
            {
                return AlarmBorderInfo.AlarmBorderInfos[(int)BorderType].NormalBrush;
            }
        }

        private System.Windows.Media.Brush BlinkStroke
        {
            get
            {
                return AlarmBorderInfo.AlarmBorderInfos[(int)BorderType].BlinkBrush;
            }
        }

        internal bool BorderIsVisible
        {
            get
            {
                // The border is hidden only when there is no border type, the data is connected or
                // initializing, and it is neither uncertain nor in config error. Example: with no
                // AlarmData, IsInitializing is true and the other two are false, so the result is
                // false. Disconnected data with no alarms gives true.
                return !(BorderType == AlarmBorderType.None && (IsConnected || IsInitializing) && !IsUncertain && !IsConfigError);
            }
        }

        private BlinkSpeed BlinkSpeed
        {
            get
            {
                // Comes from the same table entry as the brushes, so the border type alone fixes
                // how fast it blinks.
                return AlarmBorderInfo.AlarmBorderInfos[(int)BorderType].BlinkSpeed;
            }
        }

        private static void AddSlowBlinkingInstance(AlarmAdornerVM instance)
        {
            // UpdateBlinking already holds this lock when it calls here. Monitor locks are
            // re-entrant on the same thread, so the nested lock does not block.
            lock (SlowBlinkingInstances)
            {
                if (!SlowBlinkingInstances.Contains(instance))
                {
                    SlowBlinkingInstances.Add(instance);
                }
            }
        }

        private static void AddMediumBlinkingInstance(AlarmAdornerVM instance)
        {
            lock (MediumBlinkingInstances)
            {
                if (!MediumBlinkingInstances.Contains(instance))
                {
                    MediumBlinkingInstances.Add(instance);
                }
            }
        }

        private static void AddFastBlinkingInstance(AlarmAdornerVM instance)
        {
            lock (FastBlinkingInstances)
            {
                if (!FastBlinkingInstances.Contains(instance))
                {
                    FastBlinkingInstances.Add(instance);
                }
            }
        }

        /// <summary>
        /// For each set, removes this instance if its speed no longer matches and adds it if it now
        /// matches. Example: a border going from Slow to Fast leaves the slow set and joins the
        /// fast one in one call. Reading BlinkSpeed here uses the border type that was just
        /// recomputed.
        /// </summary>
        private void UpdateBlinking()
        {
            lock (SlowBlinkingInstances)
            {
                var isInSet = SlowBlinkingInstances.Contains(this);
                if (isInSet && this.BlinkSpeed != BlinkSpeed.Slow)
                {
                    SlowBlinkingInstances.Remove(this);
                }

                if (!isInSet && this.BlinkSpeed == BlinkSpeed.Slow)
                {
                    AddSlowBlinkingInstance(this);
                }
            }

            lock (MediumBlinkingInstances)
            {
                var isInSet = MediumBlinkingInstances.Contains(this);
                if (isInSet && this.BlinkSpeed != BlinkSpeed.Medium)
                {
                    MediumBlinkingInstances.Remove(this);
                }

                if (!isInSet && this.BlinkSpeed == BlinkSpeed.Medium)
                {
                    AddMediumBlinkingInstance(this);
                }
            }

            lock (FastBlinkingInstances)
            {
                var isInSet = FastBlinkingInstances.Contains(this);
                if (isInSet && this.BlinkSpeed != BlinkSpeed.Fast)
                {
                    FastBlinkingInstances.Remove(this);
                }

                if (!isInSet && this.BlinkSpeed == BlinkSpeed.Fast)
                {
                    AddFastBlinkingInstance(this);
                }
            }

            // An instance with no blink speed gets no more ticks, so its phase is cleared to leave
            // Stroke on the normal brush rather than stuck on the blink brush.
            if (this.BlinkSpeed == BlinkSpeed.None)
            {
                this.BlinkState = false;
            }
        }

        /// <summary>
        /// Created by the constructor with this instance and never replaced.
        /// </summary>
        public AlarmFilter AlarmFilter { get; }

        /// <summary>
        /// Null until Reference is first set, and again after Dispose.
        /// </summary>
        public AlarmDataInternal AlarmData { get; private set; }

        /// <summary>
        /// Resolved once per type from the application's service registry, keyed by the provider
        /// type's full name, and shared by all instances.
        /// </summary>
        private static AlarmDataProviderInternal alarmDataProvider =
            (AlarmDataProviderInternal)ViewApplication.Application.GetService(typeof(AlarmDataProviderInternal).FullName);

        /// <summary>
        /// Initializes a new instance of the <see cref="AlarmAdornerVM"/> class.
        /// </summary>
        public AlarmAdornerVM()
        {
            Logger.LogTrace(() => $"Construct adorner VM with Hash={GetHashCode()}");
            // The post-increment tests the old count, so only the instance that takes the count
            // from 0 to 1 subscribes. The subscription is queued on the UI dispatcher and runs
            // later, not during the constructor.
            if (viewModelCount++ == 0)
            {
                Application.Current.Dispatcher.InvokeAsync(
                    () =>
                        {
                            BlinkTimerService.Instance.Subscribe(BlinkSpeed.Slow, SlowBlinkEventHandler);
                            BlinkTimerService.Instance.Subscribe(BlinkSpeed.Medium, MediumBlinkEventHandler);
                            BlinkTimerService.Instance.Subscribe(BlinkSpeed.Fast, FastBlinkEventHandler);
                        });
            }

            this.AlarmFilter = new AlarmFilter(this);
        }

        /// <summary>Gets the alarm connection state.</summary>
        public bool IsConnected => AlarmData != null && AlarmData.IsConnected;

        /// <summary>Gets a value indicating whether the alarm data is bad.</summary>
        public bool IsBad => AlarmData != null && !AlarmData.IsGood && !AlarmData.IsConfigError;

        /// <summary>Gets the alarm data initializing state.</summary>
        public bool IsInitializing => AlarmData == null || AlarmData.IsInitializing;

        /// <summary>Gets the alarm data uncertain state.</summary>
        public bool IsUncertain => AlarmData != null && AlarmData.IsUncertain;

        /// <summary>Gets a value indicating whether this is a config error.</summary>
        public bool IsConfigError => AlarmData != null && AlarmData.IsConfigError;

        public string Reference
        {
            get
            {
                return AlarmData?.Reference;
            }

            set
            {
                // Null and the reference already bound are ignored, so setting null never clears a
                // binding.
                if (value == null || (AlarmData != null && value == AlarmData.Reference))
                {
                    return;
                }

                lock (LockObject)
                {
                    // Stops listening to the old data and releases it before replacing it, so it
                    // can no longer raise changes into this instance.
                    if (AlarmData != null)
                    {
                        AlarmData.DataChanged -= OnAlarmDataChanged;
                        AlarmData.Release();
                    }

                    // Reads Adorner.DataSubscription, so Adorner must be assigned before
                    // Reference.
                    AlarmData = alarmDataProvider.Create(value, Adorner.DataSubscription);
                    AlarmData.DataChanged += OnAlarmDataChanged;

                    // Refreshes every binding and the blink set membership for the new data
                    // straight away, without waiting for its first change event.
                    RaiseTotalsChanged();
                }
            }
        }

        /// <summary>Gets the severity 1 total.</summary>
        public int Severity1Total
        {
            get
            {
                // Reports zero until data is bound and has finished initializing, which also keeps
                // Severity1IsVisible false.
                if (AlarmData == null || IsInitializing)
                {
                    return 0;
                }

                // Adds the counts of each enabled state. Example: acked 2, unacked 3, returned 1,
                // with acked and return enabled, gives 3. If severity 1 is disabled the result is
                // 0.
                var value = 0;
                if (AlarmFilter.IncludeSeverity1)
                {
                    if (AlarmFilter.IncludeAcked)
                    {
                        value += AlarmData.Severity1AckedTotal;
                    }

                    if (AlarmFilter.IncludeUnacked)
                    {
                        value += AlarmData.Severity1UnackedTotal;
                    }

                    if (AlarmFilter.IncludeReturn)
                    {
                        value += AlarmData.Severity1RtnTotal;
                    }
                }

                return value;
            }
        }

        /// <summary>Gets the severity 2 total.</summary>
        public int Severity2Total
        {
            get
            {
                // Same rule as Severity1Total, applied to the severity 2 counts and filter flag.
                if (AlarmData == null || IsInitializing)
                {
                    return 0;
                }

                var value = 0;
                if (AlarmFilter.IncludeSeverity2)
                {
                    if (AlarmFilter.IncludeAcked)
                    {
                        value += AlarmData.Severity2AckedTotal;
                    }

                    if (AlarmFilter.IncludeUnacked)
                    {
                        value += AlarmData.Severity2UnackedTotal;
                    }

                    if (AlarmFilter.IncludeReturn)
                    {
                        value += AlarmData.Severity2RtnTotal;
                    }
                }

                return value;
            }
        }

        /// <summary>Gets the severity 3 total.</summary>
        public int Severity3Total
        {
            get
            {
                // Same rule as Severity1Total, applied to severity 3.
                if (AlarmData == null || IsInitializing)
                {
                    return 0;
                }

                var value = 0;
                if (AlarmFilter.IncludeSeverity3)
                {
                    if (AlarmFilter.IncludeAcked)
                    {
                        value += AlarmData.Severity3AckedTotal;
                    }

                    if (AlarmFilter.IncludeUnacked)
                    {
                        value += AlarmData.Severity3UnackedTotal;
                    }

                    if (AlarmFilter.IncludeReturn)
                    {
                        value += AlarmData.Severity3RtnTotal;
                    }
                }

                return value;
            }
        }

        /// <summary>Gets the severity 4 total.</summary>
        public int Severity4Total
        {
            get
            {
                // Same rule as Severity1Total, applied to severity 4.
                if (AlarmData == null || IsInitializing)
                {
                    return 0;
                }

                var value = 0;
                if (AlarmFilter.IncludeSeverity4)
                {
                    if (AlarmFilter.IncludeAcked)
                    {
                        value += AlarmData.Severity4AckedTotal;
                    }

                    if (AlarmFilter.IncludeUnacked)
                    {
                        value += AlarmData.Severity4UnackedTotal;
                    }

                    if (AlarmFilter.IncludeReturn)
                    {
                        value += AlarmData.Severity4RtnTotal;
                    }
                }

                return value;
            }
        }

        /// <summary>Gets a value indicating whether the severity 1 filter is visible.</summary>
        public bool Severity1IsVisible
        {
            get
            {
                // Depends on the filtered total, so a severity whose alarms are all in excluded
                // states is hidden.
                return this.Severity1Total > 0;
            }
        }

        /// <summary>Gets a value indicating whether the severity 2 filter is visible.</summary>
        public bool Severity2IsVisible
        {
            get
            {
                return this.Severity2Total > 0;
            }
        }

        /// <summary>Gets a value indicating whether the severity 3 filter is visible.</summary>
        public bool Severity3IsVisible
        {
            get
            {
                return this.Severity3Total > 0;
            }
        }

        /// <summary>Gets a value indicating whether the severity 4 filter is visible.</summary>
        public bool Severity4IsVisible
        {
            get
            {
                return this.Severity4Total > 0;
            }
        }

        /// <summary>Gets a value indicating whether the severity 1 filter shows local alarms.</summary>
        public bool Severity1IncludesLocal
        {
            get
            {
                // True only when the data is connected, severity 1 is enabled, and at least one
                // state both has a local alarm bit set and is enabled in the filter.
                return AlarmData != null && AlarmData.IsConnected && AlarmFilter.IncludeSeverity1
                       && ((AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity1Acked) && AlarmFilter.IncludeAcked)
                           || (AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity1Unacked) && AlarmFilter.IncludeUnacked)
                           || (AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity1Rtn) && AlarmFilter.IncludeReturn));
            }
        }

        /// <summary>Gets a value indicating whether the severity 2 filter shows local alarms.</summary>
        public bool Severity2IncludesLocal
        {
            get
            {
                return AlarmData != null && AlarmData.IsConnected && AlarmFilter.IncludeSeverity2
                       && ((AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity2Acked) && AlarmFilter.IncludeAcked)
                           || (AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity2Unacked) && AlarmFilter.IncludeUnacked)
                           || (AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity2Rtn) && AlarmFilter.IncludeReturn));
            }
        }

        /// <summary>Gets a value indicating whether the severity 3 filter shows local alarms.</summary>
        public bool Severity3IncludesLocal
        {
            get
            {
                return AlarmData != null && AlarmData.IsConnected && AlarmFilter.IncludeSeverity3
                       && ((AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity3Acked) && AlarmFilter.IncludeAcked)
                           || (AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity3Unacked) && AlarmFilter.IncludeUnacked)
                           || (AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity3Rtn) && AlarmFilter.IncludeReturn));
            }
        }

        /// <summary>Gets a value indicating whether the severity 4 filter shows local alarms.</summary>
        public bool Severity4IncludesLocal
        {
            get
            {
                return AlarmData != null && AlarmData.IsConnected && AlarmFilter.IncludeSeverity4
                       && ((AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity4Acked) && AlarmFilter.IncludeAcked)
                           || (AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity4Unacked) && AlarmFilter.IncludeUnacked)
                           || (AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity4Rtn) && AlarmFilter.IncludeReturn));
            }
        }

        /// <summary>Gets whether the current border shows local alarms.</summary>
        public bool BorderIncludesLocal
        {
            get
            {
                // Checks only the local-alarm bit that matches the current border's severity and
                // state; a None border never matches.
                return AlarmData != null &&
                       ((BorderType == AlarmBorderType.AckSeverity1
                         && AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity1Acked))
                        || (BorderType == AlarmBorderType.AckSeverity2
                            && AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity2Acked))
                        || (BorderType == AlarmBorderType.AckSeverity3
                            && AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity3Acked))
                        || (BorderType == AlarmBorderType.AckSeverity4
                            && AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity4Acked))
                        || (BorderType == AlarmBorderType.UnackSeverity1
                            && AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity1Unacked))
                        || (BorderType == AlarmBorderType.UnackSeverity2
                            && AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity2Unacked))
                        || (BorderType == AlarmBorderType.UnackSeverity3
                            && AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity3Unacked))
                        || (BorderType == AlarmBorderType.UnackSeverity4
                            && AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity4Unacked))
                        || (BorderType == AlarmBorderType.RtnSeverity1 && AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity1Rtn))
                        || (BorderType == AlarmBorderType.RtnSeverity2
                            && AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity2Rtn))
                        || (BorderType == AlarmBorderType.RtnSeverity3
                            && AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity3Rtn))
                        || (BorderType == AlarmBorderType.RtnSeverity4
                            && AlarmData.HasLocalAlarmOfType(LocalAlarmExistsBits.Severity4Rtn)));
            }
        }

        /// <summary>Gets or sets the adorner that owns this view model.</summary>
        public AlarmAdornerInternal Adorner { get; set; }

        /// <summary>Event that notifies when border visibility changes.</summary>
        public event EventHandler OnBorderVisibilityChanged;

        /// <summary>Implements <see cref="INotifyPropertyChanged"/></summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <inheritdoc />
        public override string ToString()
        {
            return $"Reference = {Reference}";
        }

        private void OnAlarmDataChanged(object sender, EventArgs args)
        {
            // Every data change from the bound alarm runs the full refresh.
            RaiseTotalsChanged();
        }

        internal void RaiseTotalsChanged()
        {
            // A null Reference means no data is bound, so no notifications are raised and blinking
            // is left as it is.
            if (Reference == null)
            {
                return;
            }
            // Cleared before notifying, so bindings that read the Stroke* properties get a border
            // type computed from the current data and filter.
            borderType = null;

            // Raising BorderIsVisible also fires OnBorderVisibilityChanged through
            // OnPropertyChanged.
            this.OnPropertyChanged(nameof(BorderIsVisible));
            this.OnPropertyChanged(nameof(Severity1Total));
            this.OnPropertyChanged(nameof(Severity2Total));
            this.OnPropertyChanged(nameof(Severity3Total));
            this.OnPropertyChanged(nameof(Severity4Total));
            this.OnPropertyChanged(nameof(Severity1IsVisible));
            this.OnPropertyChanged(nameof(Severity2IsVisible));
            this.OnPropertyChanged(nameof(Severity3IsVisible));
            this.OnPropertyChanged(nameof(Severity4IsVisible));
            this.OnPropertyChanged(nameof(Severity1IncludesLocal));
            this.OnPropertyChanged(nameof(Severity2IncludesLocal));
            this.OnPropertyChanged(nameof(Severity3IncludesLocal));
            this.OnPropertyChanged(nameof(Severity4IncludesLocal));
            this.OnPropertyChanged(nameof(BorderIncludesLocal));
            this.OnPropertyChanged(nameof(Stroke));
            this.OnPropertyChanged(nameof(StrokeDashArray));
            this.OnPropertyChanged(nameof(StrokeDashOffset));
            this.OnPropertyChanged(nameof(StrokeStartLineCap));
            this.OnPropertyChanged(nameof(StrokeEndLineCap));
            this.OnPropertyChanged(nameof(StrokeThickness));
            this.OnPropertyChanged(nameof(IsConnected));
            this.OnPropertyChanged(nameof(IsBad));
            this.OnPropertyChanged(nameof(IsUncertain));
            this.OnPropertyChanged(nameof(IsConfigError));
            if (AlarmData != null)
            {
                // Runs after the notifications, using the border type that the getters above have
                // already recomputed.
                UpdateBlinking();
            }
        }

        /// <summary>Raises the property changed notification.</summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            // Only BorderIsVisible has this extra event, and it is raised with null event
            // arguments.
            if (propertyName == nameof(BorderIsVisible))
            {
                this.OnBorderVisibilityChanged?.Invoke(this, null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Logger.LogTrace(() => $"Dispose called adorner VM with Hash {GetHashCode()} for element {Adorner.AdornedElement.GetHashCode()} Reference={Reference}");

                // All cleanup, including lowering the shared count, happens only when data was
                // bound.
                if (AlarmData != null)
                {
                    viewModelCount -= 1;
                    // The last counted instance unsubscribes the static handlers, running
                    // synchronously on the UI dispatcher.
                    if (viewModelCount == 0)
                    {
                        try
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                BlinkTimerService.Instance.Unsubscribe(BlinkSpeed.Slow, SlowBlinkEventHandler);
                                BlinkTimerService.Instance.Unsubscribe(BlinkSpeed.Medium, MediumBlinkEventHandler);
                                BlinkTimerService.Instance.Unsubscribe(BlinkSpeed.Fast, FastBlinkEventHandler);
                            });
                        }
                        catch (System.Threading.Tasks.TaskCanceledException exception)
                        {
                            // A canceled dispatcher call is only logged, so the rest of the
                            // disposal still runs.
                            Logger.LogTrace(() => $"Disposing Exception for {Reference}: {exception.Message}");
                        }
                    }

                    Adorner = null;
                    // Uses the same lock as the Reference setter, so a swap in progress cannot
                    // race with this release.
                    lock (LockObject)
                    {
                        AlarmData.DataChanged -= OnAlarmDataChanged;
                        AlarmData.Release();
                        AlarmData = null;
                    }

                    // Leaving every blink set stops the timer handlers from reaching a disposed
                    // instance.
                    lock (SlowBlinkingInstances)
                    {
                        SlowBlinkingInstances.Remove(this);
                    }

                    lock (MediumBlinkingInstances)
                    {
                        MediumBlinkingInstances.Remove(this);
                    }

                    lock (FastBlinkingInstances)
                    {
                        FastBlinkingInstances.Remove(this);
                    }
                }
            }

            base.Dispose(disposing);
        }
    }
}
