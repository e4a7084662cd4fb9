/*
 * Holds settings that all elements of a graphic share: the default texts of value displays,
 * whether numbers follow the regional settings, the window background color, and a store of editor
 * page states under aaSharedDataKey keys. The background color raises WindowBkColorChanged only
 * when it really changes. GetData and SetData keep any object under a key without checking its
 * type, so a caller casts the result to what it stored.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections.Generic;

    /// <summary>
    /// Settings shared by all elements of a graphic: the default value display texts, whether
    /// numbers follow the regional settings, and the page and dialog settings the editor keeps
    /// under a key.
    /// </summary>
    public class aaSharedAmbientData
    {
        /// <summary>
        /// The keys the editor keeps its settings under.
        /// </summary>
        public enum aaSharedDataKey
        {
            /// <summary>
            /// Each name only marks a slot in the store below; the enum carries no data of its own.
            /// </summary>
            AAENUM_KEY_EDITBOX_PAGE_PREFERENCE,
            ActionScriptPref,
            AlarmPagePreferences,
            BaseWizardSettings,
            BlinkPagePreferences,
            CalendarControlPagePreferences,
            CE_ImportSmartSymWizardSession,
            ColorPickerDialogState,
            ComboBoxArrayControlPageData,
            ComboBoxEnumControlPageData,
            ComboBoxStaticControlPageData,
            ContainerScriptPreferences,
            DataKeyCheckBoxControlPagePreference,
            DateTimePickerControlPagePreferences,
            DisablePagePreferences,
            ExpSessionVariables,
            FillHorizontalPagePreference,
            FillStylePage,
            GraphicAttributeDialogPreferences,
            HorLinearLocationPage,
            HyperlinkStringPage,
            LBArrayControlPagePreferences,
            LBEnumControlPagePreferences,
            LineStyleBooleanPagePreferences,
            ListBoxStaticControlPageData,
            LocationVertical_1,
            NamedStyleBooleanPreferences,
            NamedStyleTruthTablePagePreferences,
            OrientationPagePreferences,
            PageInformation,
            PointPageSetting,
            RadioButtonGroupStaticControlPagePreferencesKey,
            SelectSymbolPreferences,
            ShowSymbolPreferences,
            SliderVerticalPagePreferences,
            StackLayoutPreferences,
            SymbolPropertiesPreferences,
            TrendPenPagePreference,
            UserInputElapsedTimeAnimation,
            UserInputStringPagePreference,
            UserInputTimeAnimationPreference,
            ValueDisplayTimeAnimation,
            VerticalFillSettings,
            VisibilityAnimation,
            aaRadioButtonGroupArrayControlPagePreference,
            aaEditor_PushButtonString_PagePreferences,
            aaRadioButtonGroupEnumControlPagePreference,
            aaSessionVariablesData,
            aaSharedKey_EditFontMappingSettings,
            kDataKey_UserInputAnalogPagePreference,
            keLineOptions,
            sadkPushButtonBooleanPagePreference
        }

        /// <summary>
        /// Starts as the system window color until the host sets another one.
        /// </summary>
        private System.Drawing.Color m_windowBkColor = System.Drawing.SystemColors.Window;
        /// <summary>
        /// Holds one value per key; setting a key again replaces its value.
        /// </summary>
        private readonly Dictionary<aaSharedDataKey, object> m_data = new Dictionary<aaSharedDataKey, object>();

        /// <summary>
        /// The texts a value display shows for true and false unless it has its own.
        /// </summary>
        public string ValueDisplayTrueDefaultMsg { get; set; } = "True";

        public string ValueDisplayFalseDefaultMsg { get; set; } = "False";

        public bool FollowRegionalSettings { get; set; }

        /// <summary>
        /// The background color of the window the graphic is shown in.
        /// </summary>
        public System.Drawing.Color WindowBkColor
        {
            get { return m_windowBkColor; }
            set
            {
                // Setting the same color raises no event. Color equality also compares how a color
                // was made, so a named color and the same ARGB value count as different and do
                // raise it.
                if (m_windowBkColor != value)
                {
                    m_windowBkColor = value;
                    // The handler is copied first, so a listener that unsubscribes between the
                    // check and the call cannot make it null.
                    System.EventHandler handler = WindowBkColorChanged;
                    if (handler != null)
                        handler(this, System.EventArgs.Empty);
                }
            }
        }

        public event System.EventHandler WindowBkColorChanged;

        public object GetData(aaSharedDataKey key)
        {
            object value;
            // A missing key gives null, the same as a key stored with null, so a caller cannot
            // tell the two apart.
            return m_data.TryGetValue(key, out value) ? value : null;
        }

        public void SetData(aaSharedDataKey key, object value)
        {
            // The indexer adds or replaces the value; storing null keeps the key.
            m_data[key] = value;
        }
    }
}
