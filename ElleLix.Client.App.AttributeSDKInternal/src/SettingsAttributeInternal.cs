namespace ElleLix.Client.App.AttributeSDKInternal
{
    using System.Diagnostics.CodeAnalysis;
    using ElleLix.Client.HostContracts;
    using ElleLix.Client.RuntimeData;
    using ElleLix.Visualization.AttributeManager;
  
    /// <summary>
    /// Class for implementing SettingsAttributeInternal extension
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(IExtension))]
    public class SettingsAttributeInternal : SystemGroup, ISettingsAttributeInternal, IViewAppAttributeInternal, IExtension
    {
        #region Private Constants
        /// <summary>
        /// Type of the extension
        /// This is important for un publishing the system tag
        /// </summary>
        private const string TypeName = "ElleLix.Client.App.Settings.Internal";
        /// <summary>
        /// Constant for trend duration.
        /// </summary>
        private const string TrendDurationConstant = "MyViewApp.Settings.TrendDuration";
        /// <summary>
        /// Constant for gridlines .
        /// </summary>
        private const string GridlinesConstant = "MyViewApp.Settings.GridLines";
        /// <summary>
        /// Constant for PV.
        /// </summary>
        private const string PvVisibleConstant = "MyViewApp.Settings.PVVisible";
        /// <summary>
        /// Constant for PV optimal range visibility.
        /// </summary>
        private const string PvOptimalRangeVisibleConstant = "MyViewApp.Settings.PVOptimalRangeVisible";
        /// <summary>
        /// Constant for PVOperatingAutoScale.
        /// </summary>
        private const string PVOperatingAutoScaleConstant = "MyViewApp.Settings.PVOperatingAutoScale";
        /// <summary>
        /// Constant for SP.
        /// </summary>
        private const string SPVisibleConstant = "MyViewApp.Settings.SPVisible";
        /// <summary>
        /// Constant for tracker.
        /// </summary>
        private const string TrackerVisibleConstant = "MyViewApp.Settings.TrackerVisible";
        /// <summary>
        /// Constant for label.
        /// </summary>
        private const string LabelVisibleConstant = "MyViewApp.Settings.LabelVisible";
        /// <summary>
        /// Constant for engunits.
        /// </summary>
        private const string EngUnitsVisibleConstant = "MyViewApp.Settings.EngUnitsVisible";
        /// <summary>
        /// Constant for Controller output.
        /// </summary>
        private const string ControllerOPVisibleConstant = "MyViewApp.Settings.ControllerOPVisible";
        /// <summary>
        /// tConstant for Controller OP command visibility.
        /// </summary>
        private const string ControllerOPCmdVisibleConstant = "MyViewApp.Settings.ControllerOPCmdVisible";
        /// <summary>
        /// Constant for alram indicator visibility.
        /// </summary>
        private const string AlarmIndicatorVisibleConstant = "MyViewApp.Settings.AlarmIndicatorVisible";
        /// <summary>
        /// Constant for chart range increment.
        /// </summary>
        private const string ChartRangeIncrementConstant = "MyViewApp.Settings.ChartRangeIncrement";
        /// <summary>
        /// Constant for safetly visibility.
        /// </summary>
        private const string SafetyVisibleConstant = "MyViewApp.Settings.SafetyVisible";
        /// <summary>
        /// Constant for enable disable sound.
        /// </summary>
        private const string EnableDisableSoundConstant = "MyViewApp.Settings.EnableDisableSound";
        /// <summary>
        /// Constant for showing control links.
        /// </summary>
        private const string ShowControlLinksConstant = "MyViewApp.Settings.ShowControlLinks";
        /// <summary>
        /// Constant for tooltip display.
        /// </summary>
        private const string ShowToolTipsConstant = "MyViewApp.Settings.ShowToolTips";
        /// <summary>
        /// Constant for SP safety.
        /// </summary>
        private const string ToggleSPTagConstant = "MyViewApp.Settings.ToggleSPTag";
        /// <summary>
        /// Constant For disable horn visibility.
        /// </summary>
        private const string DisableHornConstant = "MyViewApp.Settings.DisableHorn";
        /// <summary>
        /// Constant for ack all constant.
        /// </summary>
        private const string AckAllConstant = "MyViewApp.Settings.AckAll";
        /// <summary>
        /// Constant for PenTrendVisibility.
        /// </summary>
        private const string PenTrendVisibleConstant = "MyViewApp.Settings.PenTrendVisible";
        /// <summary>
        /// Constant for enabling or disabling OptimizeForTouch which is persisted.
        /// </summary>
        private const string OptimizeForTouchConstant = "MyViewApp.Settings.OptimizeForTouch";
        /// <summary>
        /// Constant the will store the Read Only state of the view.
        /// </summary>
        private const string ReadOnlyConstant = "MyViewApp.Settings.ReadOnly";
        #endregion

        #region Registration of attributes
        /// <summary>
        /// Array of settings system tags that will be registered and
        /// futher used for pushing/pulling data from Attribute Manager
        /// </summary>
        private readonly string[] settingsSystemTags =
        {
            TrendDurationConstant,
            GridlinesConstant,
            PvVisibleConstant,
            PvOptimalRangeVisibleConstant,
            PVOperatingAutoScaleConstant,
            SPVisibleConstant, 
            TrackerVisibleConstant,
            LabelVisibleConstant,
            EngUnitsVisibleConstant,
            ControllerOPVisibleConstant,
            ControllerOPCmdVisibleConstant,
            AlarmIndicatorVisibleConstant,
            ChartRangeIncrementConstant,
            SafetyVisibleConstant,
            EnableDisableSoundConstant,
            ShowControlLinksConstant,
            ShowToolTipsConstant,
            ToggleSPTagConstant,
            DisableHornConstant,
            AckAllConstant,
            PenTrendVisibleConstant,
            OptimizeForTouchConstant,
            ReadOnlyConstant,
        };

        /// <summary>
        /// All 23 settings names must be listed in settingsSystemTags. A property whose constant is
        /// left out throws KeyNotFoundException, and a duplicate entry makes registration throw
        /// ArgumentException.
        /// </summary>
        public SettingsAttributeInternal()
        {
            // Registering the system tags (attributes) 
            RegisterAttributes(settingsSystemTags);
        }
        #endregion

        #region IExtension interface implementation
        /// <summary>
        /// ExtensionTypeName property
        /// </summary>
        public string ExtensionTypeName
        {
            // Used to unpublish these system tags, so the value must not change while they are
            // published.
            get { return TypeName; }
        }
        #endregion
       /// <summary>
        /// Gets or sets a value indicating whether [ack all] is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if [ack all] is visible; otherwise, <c>false</c>.
        /// </value>
        public bool AckAll
        {
            // Like every bool setting here, a read throws if no attribute data has been bound, and
            // a write is ignored until then.
            get { return ReadBoolTypeAttributeValue(AckAllConstant); }
            set { WriteBoolTypeAttribute(value, AckAllConstant); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [alarm indicator] is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if [alarm indicator] is visible; otherwise, <c>false</c>.
        /// </value>
        public bool AlarmIndicatorVisible
        {
            get { return ReadBoolTypeAttributeValue(AlarmIndicatorVisibleConstant); }
            set { WriteBoolTypeAttribute(value, AlarmIndicatorVisibleConstant); }
        }

        /// <summary>
        /// Gets or sets the chart range increment value.
        /// </summary>
        /// <value>
        /// The chart range increment.
        /// </value>
        public int ChartRangeIncrement
        {
            // The int read has no default, unlike ReadIntOrDefaultValue, so it needs a bound
            // value.
            get { return ReadIntTypeAttributeValue(ChartRangeIncrementConstant); }
            // Passes false explicitly; a setting never forces its value.
            set { WriteIntTypeAttribute(value, ChartRangeIncrementConstant,false); }
        }

         /// <summary>
        /// Gets or sets a value indicating whether [controller OUTCMD visibility].
        /// </summary>
        /// <value>
        /// <c>true</c> if [controller OUTCMD] is visible; otherwise, <c>false</c>.
        /// </value>
        public bool ControllerOPCmdVisible
        {
            get { return ReadBoolTypeAttributeValue(ControllerOPCmdVisibleConstant); }
            set { WriteBoolTypeAttribute(value, ControllerOPCmdVisibleConstant); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [controller output visibility].
        /// </summary>
        /// <value>
        /// <c>true</c> if [controller output] is visible; otherwise, <c>false</c>.
        /// </value>
        public bool ControllerOPVisible
        {
            get { return ReadBoolTypeAttributeValue(ControllerOPVisibleConstant); }
            set { WriteBoolTypeAttribute(value, ControllerOPVisibleConstant); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [disable horn] is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if [disable horn] is visible; otherwise, <c>false</c>.
        /// </value>
        public bool DisableHorn
        {
            get { return ReadBoolTypeAttributeValue(DisableHornConstant); }
            // Only the attribute is written here; nothing in this class acts on the value.
            set { WriteBoolTypeAttribute(value,DisableHornConstant); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable disable sound] is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if [enable disable sound] is visible; otherwise, <c>false</c>.
        /// </value>
        public bool EnableDisableSound
        {
            get { return ReadBoolTypeAttributeValue(EnableDisableSoundConstant); }
            set { WriteBoolTypeAttribute(value, EnableDisableSoundConstant); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [eng unit visibility] is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if [eng unit] is visible; otherwise, <c>false</c>.
        /// </value>
        public bool EngUnitsVisible
        {
            get { return ReadBoolTypeAttributeValue(EngUnitsVisibleConstant); }
            set { WriteBoolTypeAttribute(value, EngUnitsVisibleConstant); }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether [grid lines] is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if grid lines is visible; otherwise, <c>false</c>.
        /// </value>
        public bool GridLines
        {
            get { return ReadBoolTypeAttributeValue(GridlinesConstant); }
            // The property name GridLines and the constant GridlinesConstant differ in case, but
            // the attribute name registered is "MyViewApp.Settings.GridLines".
            set { WriteBoolTypeAttribute(value, GridlinesConstant); }
        }
 
        /// <summary>
        /// Gets or sets a value indicating whether [label] is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if [label] is visible; otherwise, <c>false</c>.
        /// </value>
        public bool LabelVisible
        {
            get { return ReadBoolTypeAttributeValue(LabelVisibleConstant); }
            set { WriteBoolTypeAttribute(value, LabelVisibleConstant); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [pV operating auto scale] is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if [pV operating auto scale] is visible; otherwise, <c>false</c>.
        /// </value>
        public bool PVOperatingAutoScale
        {
            get { return ReadBoolTypeAttributeValue(PVOperatingAutoScaleConstant); }
            set { WriteBoolTypeAttribute(value, PVOperatingAutoScaleConstant); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [PV optimal range] is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if [PV optimal range] is visible; otherwise, <c>false</c>.
        /// </value>
        public bool PVOptimalRangeVisible
        {
            get { return ReadBoolTypeAttributeValue(PvOptimalRangeVisibleConstant); }
            // The constant uses the Pv prefix while the property uses PV. Only the string value
            // decides which attribute is addressed.
            set { WriteBoolTypeAttribute(value, PvOptimalRangeVisibleConstant); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [PV] is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if [PV] is visible; otherwise, <c>false</c>.
        /// </value>
        public bool PVVisible
        {
            get { return ReadBoolTypeAttributeValue(PvVisibleConstant); }
            set { WriteBoolTypeAttribute(value, PvVisibleConstant); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [SP] is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if [SP] is visible; otherwise, <c>false</c>.
        /// </value>
        public bool SPVisible
        {
            get { return ReadBoolTypeAttributeValue(SPVisibleConstant); }
            set { WriteBoolTypeAttribute(value, SPVisibleConstant); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [safety] is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if [safety] is visible; otherwise, <c>false</c>.
        /// </value>
        public bool SafetyVisible
        {
            get { return ReadBoolTypeAttributeValue(SafetyVisibleConstant); }
            set { WriteBoolTypeAttribute(value, SafetyVisibleConstant); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show control links].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show control links]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowControlLinks
        {
            get { return ReadBoolTypeAttributeValue(ShowControlLinksConstant); }
            set { WriteBoolTypeAttribute(value, ShowControlLinksConstant); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show tool tips].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show tool tips]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowToolTips
        {
            get { return ReadBoolTypeAttributeValue(ShowToolTipsConstant); }
            set { WriteBoolTypeAttribute(value, ShowToolTipsConstant); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [SP safety].
        /// </summary>
        /// <value>
        /// <c>true</c> if [SP safety]; otherwise, <c>false</c>.
        /// </value>
        public bool ToggleSPTag
        {
            get { return ReadBoolTypeAttributeValue(ToggleSPTagConstant); }
            set { WriteBoolTypeAttribute(value, ToggleSPTagConstant); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [tracker] is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if [tracker] is visible; otherwise, <c>false</c>.
        /// </value>
        public bool TrackerVisible
        {
            get { return ReadBoolTypeAttributeValue(TrackerVisibleConstant); }
            set { WriteBoolTypeAttribute(value, TrackerVisibleConstant); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [pen trend] is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if [pen trend] is visible; otherwise, <c>false</c>.
        /// </value>
        public bool PenTrendVisible
        {
            get { return ReadBoolTypeAttributeValue(PenTrendVisibleConstant); }
            set { WriteBoolTypeAttribute(value, PenTrendVisibleConstant); }
        }

        /// <summary>
        /// Gets or sets the length of Trend duration, in minutes, shown in the chart.
        /// </summary>
        /// <value>
        /// The duration of the trend.
        /// </value>
        public int TrendDuration
        {
            // Per the summary, the value is in minutes. No range is enforced here, so 0 or
            // negative values are passed through.
            get { return ReadIntTypeAttributeValue(TrendDurationConstant); }
            // A non-forced write, the same as ChartRangeIncrement.
            set { WriteIntTypeAttribute(value, TrendDurationConstant, false); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether touch optimization flag is obtained from the attribute value
        /// </summary>
        public bool OptimizeForTouch
        {
            get { return ReadBoolTypeAttributeValue(OptimizeForTouchConstant); }
            // The constant's comment calls this value persisted; this class only reads and writes
            // the attribute.
            set { WriteBoolTypeAttribute(value, OptimizeForTouchConstant); }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether the visualization or view can be set in ReadOnly mode.
        ///     If enabled, View is loaded in ReadOnly mode and none of the controls are interactive.
        /// </summary>
        public bool ReadOnly
        {
            get { return ReadBoolTypeAttributeValue(ReadOnlyConstant); }
            // The property only publishes the flag; enforcing read-only behavior is left to
            // whoever observes it.
            set { WriteBoolTypeAttribute(value, ReadOnlyConstant); }
        }

    }
}
