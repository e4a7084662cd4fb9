/*
 * Wraps a Windows Forms MonthCalendar as a graphic element and exposes its layout, colors, first
 * weekday and selected date as properties. Each getter reads the live control when one exists and
 * otherwise falls back to a mirrored field. Each setter changes the control, reads the value back
 * into the field, reports the change to the container in design mode and calls OnPropsChanged. The
 * settings are saved and loaded as legacy binary, version-99 binary or XML. At runtime, Initialize
 * hooks the calendar's DateChanged event and Uninitialize unhooks it, and date changes are
 * forwarded to ValueChanged and the runtime property manager.
 */
using System;
using System.Globalization;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;
using System.ComponentModel;

using ElleLix.Visualization.GraphicLibraryInternal; 
using ElleLix.MessageExchange;
using ElleLix.Diagnostics;

namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    /// <summary>
    /// Public setters act only when m_control is a MonthCalendar, so a value assigned before the
    /// control exists is dropped. The mirrored fields are set by CreateControl, the legacy binary
    /// load or a setter that succeeds.
    /// </summary>
    public class aaCalendarControl : aaCommonControl, IKeyFilter
    {
        /// <summary>
        /// XML attribute names shared by the XML save and LoadLatestVersion; renaming one means
        /// documents saved earlier no longer load that setting.
        /// </summary>
        private const string m_xmlAttr_CalendarRows = "CalendarRows";
        private const string m_xmlAttr_CalendarColumns = "CalendarColumns";
        private const string m_xmlAttr_ShowToday = "ShowToday";
        private const string m_xmlAttr_FirstDayOfWeek = "FirstDayOfWeek";
        private const string m_xmlAttr_DefaultValue = "DefaultValue";
        private const string m_xmlAttr_TrailingTextColor = "TrailingTextColor";
        private const string m_xmlAttr_TitleFillColor = "TitleFillColor";
        private const string m_xmlAttr_TitleTextColor = "TitleTextColor";
        /// <summary>
        /// Invariant month/day/four-digit-year pattern used for DefaultValue in XML; it has no time
        /// part, so any time of day is lost on save.
        /// </summary>
        private const string m_Date_Format = "MM/dd/yyyy";

        /// <summary>
        /// Mirrored values that getters return while there is no control. After each accepted
        /// change they are re-read from the control, so they hold what the control kept rather than
        /// what the caller passed.
        /// </summary>
        private DateTime m_defaultValue = DateTime.MinValue;
        private int m_calendarRows = 1;
        private int m_calendarColumns = 1;
        private bool m_showToday = true;
        private Day m_firstDayOfWeek = Day.Default;
        private Color m_trailingTextColor = Color.Empty;
        private Color m_titleFillColor = Color.Empty;
        private Color m_titleTextColor = Color.Empty;
        /// <summary>
        /// Start at the full DateTime range and change only through the internal MinDate and
        /// MaxDate setters; they are never persisted.
        /// </summary>
        private DateTime m_minDate = DateTime.MinValue;
        private DateTime m_maxDate = DateTime.MaxValue;
        /// <summary>
        /// An empty array rather than null, so BoldedDates never returns null before a control
        /// exists.
        /// </summary>
        private DateTime[] m_boldedDates = new DateTime[0];

        internal aaCalendarControl()
        {
            m_type = aaGraphicElementType.Calendar;
        }

        [aaLocalizedCategory("Category.Appearance"),
        aaLocalizedDescription("Calendar.DefaultValue")]
        public DateTime DefaultValue
        {
            get
            {
                if (m_control == null)
                    return m_defaultValue;

                return ((MonthCalendar)m_control).SelectionStart;   
            }

            set
            {
                MonthCalendar mCal = m_control as MonthCalendar;

                if (mCal != null && mCal.SelectionStart != value)
                {
                    // prior to changing value, check to to make sure it is valid
                    // otherwise a MonthCalender exception is thrown
                    if (value >= mCal.MinDate && value <= mCal.MaxDate)
                    {
                        // Only in Design mode is the container told the new and old values, and
                        // this happens before the control changes so the old value can still be
                        // read.
                        if (m_container != null && m_container.DesignMode == aaDesignMode.Design)
                        {
                            m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.DefaultValue,
                                value, mCal.SelectionStart);
						    
                        }

	                    mCal.SelectionStart = value;
                        // The field is read back from the control so it matches what MonthCalendar
                        // actually stored.
                        m_defaultValue = mCal.SelectionStart;

                        OnPropsChanged();
                    }
                    else
                    {
                        Logger.LogWarning(String.Format("Attempt to set out of range value for {0}", Name));
                    }
                }
            }
        }

        [aaLocalizedCategory("Category.Appearance"),
        aaLocalizedDescription("Calendar.CalendarRows"),
        DefaultValue(1)]
        public int CalendarRows
        {
            get
            {
                if (m_control == null)
                    return m_calendarRows;

                return ((MonthCalendar)m_control).CalendarDimensions.Height;
            }

            set
            {
                // rows must be > 0, otherwise exception thrown.
                if (value < 1)  
                    value = 1;                   

                MonthCalendar mCal = m_control as MonthCalendar;

                if (mCal != null && mCal.CalendarDimensions.Height != value)
                {
                    if (m_container != null && m_container.DesignMode == aaDesignMode.Design)
                    {
                        m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.CalendarRows, 
                            value, mCal.CalendarDimensions.Height);
                    }

                    // Size takes (width, height), so columns stay first and only the row count
                    // changes.
                    mCal.CalendarDimensions = new Size(mCal.CalendarDimensions.Width, value);
                    m_calendarRows = mCal.CalendarDimensions.Height;
                    OnPropsChanged();
                }
            }
        }

        [aaLocalizedCategory("Category.Appearance"),
        aaLocalizedDescription("Calendar.CalendarColumns"),
        DefaultValue(1)]
        public int CalendarColumns
        {
            get
            {
                if (m_control == null)
                    return m_calendarColumns;

                return ((MonthCalendar)m_control).CalendarDimensions.Width;
            }

            set
            {
                // columns must be > 0, otherwise exception thrown.
                if (value < 1) 
                    value = 1;

                MonthCalendar mCal = m_control as MonthCalendar;

                if (mCal != null && mCal.CalendarDimensions.Width != value)
                {
                    if (m_container != null && m_container.DesignMode == aaDesignMode.Design)
                    {
                        m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.CalendarColumns, 
                            value, mCal.CalendarDimensions.Width);
                    }

                    mCal.CalendarDimensions = new Size(value, mCal.CalendarDimensions.Height);
                    m_calendarColumns = mCal.CalendarDimensions.Width;
                    OnPropsChanged();
                }
            }
        }

        [aaLocalizedCategory("Category.Appearance"),
        aaLocalizedDescription("Calendar.ShowToday"),
        DefaultValue(true)]
        public bool ShowToday
        {
            get
            {
                if (m_control == null)
                    return m_showToday;

                return ((MonthCalendar)m_control).ShowToday;
            }

            set
            {
                MonthCalendar mCal = m_control as MonthCalendar;

                if (mCal != null && mCal.ShowToday != value)
                {
                    if (m_container != null && m_container.DesignMode == aaDesignMode.Design)
                    {
                        m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.ShowToday,
                            value, mCal.ShowToday);
                    }

                    mCal.ShowToday = value;
                    m_showToday = mCal.ShowToday;

                    OnPropsChanged();
                }
            }
        }

        [aaLocalizedCategory("Category.Appearance"),
        aaLocalizedDescription("Calendar.FirstDayOfWeek"),
        DefaultValue(Day.Default)]
        public Day FirstDayOfWeek 
        {
            get
            {
                if (m_control == null)
                    return m_firstDayOfWeek;

                return ((MonthCalendar)m_control).FirstDayOfWeek;
            }

            set
            {
                MonthCalendar mCal = m_control as MonthCalendar;

                if (mCal != null && mCal.FirstDayOfWeek != value)
                {
                    if (m_container != null && m_container.DesignMode == aaDesignMode.Design)
                    {
                        m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.FirstDayOfWeek,
                            value, mCal.FirstDayOfWeek);
                    }

                    mCal.FirstDayOfWeek = value;
                    m_firstDayOfWeek = mCal.FirstDayOfWeek;

                    OnPropsChanged();
                }
            }
        }

        [aaLocalizedCategory("Category.Text"),
        aaLocalizedDescription("Calendar.TrailingTextColor"),
        TypeConverter("ElleLix.Visualization.GraphicEditor.PropertyEditors.aaColorTypeConverter, ElleLix.Visualization.GraphicEditor"),
        Editor("ElleLix.Visualization.GraphicEditor.PropertyEditors.aaColorTypeEditor, ElleLix.Visualization.GraphicEditor", typeof(System.Drawing.Design.UITypeEditor))]
        public Color TrailingTextColor
        {
            get
            {
                if (m_control == null)
                    return m_trailingTextColor;

                return ((MonthCalendar)m_control).TrailingForeColor;
            }

            set
            {
                MonthCalendar mCal = m_control as MonthCalendar;

                if (mCal != null && mCal.TrailingForeColor != value)
                {
                    if (m_container != null && m_container.DesignMode == aaDesignMode.Design)
                    {
                        m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.TrailingForeColor,
                            value, mCal.TrailingForeColor);
                    }

                    mCal.TrailingForeColor = value;
                    m_trailingTextColor = mCal.TrailingForeColor;

                    OnPropsChanged();
                }
            }
        }

        [aaLocalizedCategory("Category.Fill"),
        aaLocalizedDescription("Calendar.TitleFillColor"),
        TypeConverter("ElleLix.Visualization.GraphicEditor.PropertyEditors.aaColorTypeConverter, ElleLix.Visualization.GraphicEditor"),
        Editor("ElleLix.Visualization.GraphicEditor.PropertyEditors.aaColorTypeEditor, ElleLix.Visualization.GraphicEditor", typeof(System.Drawing.Design.UITypeEditor))]
        public Color TitleFillColor
        {
            get
            {
                if (m_control == null)
                    return m_titleFillColor;

                return ((MonthCalendar)m_control).TitleBackColor;
            }

            set
            {
                MonthCalendar mCal = m_control as MonthCalendar;

                if (mCal != null && mCal.TitleBackColor != value)
                {
                    if (m_container != null && m_container.DesignMode == aaDesignMode.Design)
                    {
                        m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.TitleBackColor,
                            value, mCal.TitleBackColor);
                    }

                    mCal.TitleBackColor = value;
                    m_titleFillColor = mCal.TitleBackColor;

                    OnPropsChanged();
                }
            }
        }

        [aaLocalizedCategory("Category.Text"),
        aaLocalizedDescription("Calendar.TitleTextColor"),
        TypeConverter("ElleLix.Visualization.GraphicEditor.PropertyEditors.aaColorTypeConverter, ElleLix.Visualization.GraphicEditor"),
        Editor("ElleLix.Visualization.GraphicEditor.PropertyEditors.aaColorTypeEditor, ElleLix.Visualization.GraphicEditor", typeof(System.Drawing.Design.UITypeEditor))]
        public Color TitleTextColor
        {
            get
            {
                if (m_control == null)
                    return m_titleTextColor;

                return ((MonthCalendar)m_control).TitleForeColor;
            }

            set
            {
                MonthCalendar mCal = m_control as MonthCalendar;

                if (mCal != null && mCal.TitleForeColor != value)
                {
                    if (m_container != null && m_container.DesignMode == aaDesignMode.Design)
                    {
                        m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.TitleForeColor,
                            value, mCal.TitleForeColor);
                    }

                    mCal.TitleForeColor = value;
                    m_titleTextColor = mCal.TitleForeColor;

                    OnPropsChanged();
                }
            }
        }

        /// <summary>
        /// Internal, with no design-time notification and no OnPropsChanged. A new minimum is
        /// applied only if it is strictly earlier than the current MaxDate; otherwise it is
        /// silently ignored.
        /// </summary>
        internal DateTime MinDate
        {
            get
            {
                if (m_control == null)
                    return m_minDate;

                return ((MonthCalendar)m_control).MinDate;
            }

            set
            {
                MonthCalendar mCal = m_control as MonthCalendar;

                if (mCal != null && mCal.MaxDate > value)
                {
                    mCal.MinDate = value;
                    m_minDate = mCal.MinDate; 
                }
            }
        }

        /// <summary>
        /// Mirrors MinDate: a new maximum is applied only if it is strictly later than the current
        /// MinDate and there is a control.
        /// </summary>
        internal DateTime MaxDate
        {
            get
            {
                if (m_control == null)
                    return m_maxDate;

                return ((MonthCalendar)m_control).MaxDate;
            }

            set
            {
                MonthCalendar mCal = m_control as MonthCalendar;

                if (mCal != null && mCal.MinDate < value)
                {
                    mCal.MaxDate = value;
                    m_maxDate = mCal.MaxDate; 
                }
            }
        }

        /// <summary>
        /// Passed straight to the control's BoldedDates. The field is refreshed from the control,
        /// and nothing is saved or notified.
        /// </summary>
        internal DateTime[] BoldedDates
        {
            get
            {
                if (m_control == null)
                    return m_boldedDates;

                return ((MonthCalendar)m_control).BoldedDates;
            }

            set
            {
                MonthCalendar mCal = m_control as MonthCalendar;

                if (mCal != null)
                {                   
                    mCal.BoldedDates = value;
                    m_boldedDates = mCal.BoldedDates;
                }
            }
        }

        /// <summary>
        /// The color the calendar's days are shown on: its fill color.
        /// </summary>
        public Color GetEffectiveBackColor()
        {
            return FillColor.Color;
        }

        /// <summary>
        /// Wraps the color in an aaFillStyle built from an aaColor, so GetEffectiveBackColor
        /// returns it through FillColor.Color.
        /// </summary>
        public void SetEffectiveBackColor(Color color)
        {
            FillColor = new aaFillStyle(new aaColor(color));
        }

        protected override Control CreateControl()
        {
            // Builds a single-month calendar that shows today and allows a one-day selection.
            MonthCalendar mCal = new MonthCalendar();

            mCal.CalendarDimensions = new Size(1, 1);
            mCal.ShowToday = true;
            // A one-day limit makes SelectionStart the whole selection, which DefaultValue and
            // Value rely on.
            mCal.MaxSelectionCount = 1;

            // When m_bLoaded is false, the fields are seeded from the new control's defaults.
            // Otherwise they keep the values already loaded, for example by the legacy binary
            // load.
            if (m_bLoaded == false)
            {
                m_calendarColumns = mCal.CalendarDimensions.Width;
                m_calendarRows = mCal.CalendarDimensions.Height;
                m_showToday = mCal.ShowToday;
                m_firstDayOfWeek = mCal.FirstDayOfWeek;
                m_trailingTextColor = mCal.TrailingForeColor;
                m_titleFillColor = mCal.TitleBackColor;
                m_titleTextColor = mCal.TitleForeColor;
                m_defaultValue = mCal.SelectionStart;
            }

            return mCal;
        }

        /// <summary>
        /// The element uses a default size rather than one supplied from outside.
        /// </summary>
        protected override bool HasDefaultSize
        {
            get
            {
                return true;
            }
        }

        public override aaGraphicElementType Type 
        {
            get
            {
                return aaGraphicElementType.Calendar;
            }
        }

        public override aaAnimationType RequiredAnimation 
        {
            get
            {
                return aaAnimationType.Calendar;
            }
        }

        /// <summary>
        /// Starts from the base class's set and clears only the bits in the mask below; every other
        /// bit passes through unchanged.
        /// </summary>
        public override aaAnimationType SupportedAnimations
        {
            get
            {
                aaAnimationType animations = base.SupportedAnimations;
                animations &= ~((aaAnimationType)0x0000000000030000);

                return animations;
            }
        }

        /// <summary>
        /// The element cannot be resized; OnAfterInitialize calls SyncSize once the element is set
        /// up.
        /// </summary>
        public override bool CanChangeSize
        {
            get
            {
                return false;
            }
        }

        protected override bool SupportsChangeSize
        {
            get
            {
                return false;
            }
        }

        // Implementation of ValueChanged event.
        // CalendarControl adds a delegate to DateChanged, so
        // GraphicElement can discard its attempt to add a delegate
        internal override event System.EventHandler ValueChanged;

        /// <summary>
        /// The value is the selected date as a DateTime, returned through DefaultValue.
        /// </summary>
        public override object Value 
        {
            get
            {
                return this.DefaultValue;
            }

            set
            {
                DateTime val = DateTime.MinValue;

                try
                {
                    // Converts with the user's default culture, so how a string is read depends on
                    // that culture's date format.
                    val = Convert.ToDateTime(value,aaData.UserDefaultCultureInfo);
                }
                catch
                {
                    Logger.LogWarning(String.Format("Unable to convert {0} to DateTime in {1}", value, Name));
                    return;
                }

                this.DefaultValue = val;	                 
            }
        }

        public override bool Initialize(aaGraphicContainer p_parentContainer, aaGraphicContainer p_owningContainer,
            aaSharedAmbientData p_sharedAmbientData, bool p_UILess)
        {
            // If base initialization fails, the method returns without hooking any event.
            if (base.Initialize(p_parentContainer, p_owningContainer, p_sharedAmbientData, p_UILess) == false)
                return false;

            if (m_control != null)
            {
                // The hook is added only at runtime. Uninitialize removes it under the same
                // condition, and a new delegate for the same target and method compares equal, so
                // the removal matches.
                if (m_container != null && m_container.DesignMode == aaDesignMode.Runtime)
                {
                    // (UI+UI-less) Runtime -- add ValueChanged delegate
                    ((MonthCalendar)m_control).DateChanged += new System.Windows.Forms.DateRangeEventHandler(OnSelectedDateChanged);
                }
            }

            return true;
        }
        
        protected override void OnAfterInitialize()
        {
            SyncSize();
        }

        /// <summary>
        /// Unhooks DateChanged before calling the base class.
        /// </summary>
        public override void Uninitialize()
        {
            if (m_control != null)
            {
                if (m_container != null && m_container.DesignMode == aaDesignMode.Runtime)
                {
                    // (UI+UI-less) Runtime -- remove ValueChanged delegate
                    ((MonthCalendar)m_control).DateChanged -= new System.Windows.Forms.DateRangeEventHandler(OnSelectedDateChanged);
                }
            }

            // ValueBase, ValueFloat, ValueArray might be referencing our control
            base.Uninitialize();      
        }

        // legacy save
        protected override void SaveControlProperties(BinaryWriter w)
        {
            MonthCalendar mcal = m_control as MonthCalendar;

            w.Write(mcal.CalendarDimensions.Width);
            w.Write(mcal.CalendarDimensions.Height);
            w.Write(mcal.ShowToday);
            w.Write(mcal.FirstDayOfWeek.ToString());
            w.Write(mcal.TrailingForeColor.ToArgb());
            w.Write(mcal.TitleBackColor.ToArgb());
            w.Write(mcal.TitleForeColor.ToArgb());
            w.Write(mcal.SelectionStart.ToBinary());
        }

       // legacy load
        protected override void LoadControlProperties(BinaryReader r, uint graphicVersion)
        {
            m_calendarColumns = r.ReadInt32();
            m_calendarRows = r.ReadInt32();
            m_showToday = r.ReadBoolean();
            // The first weekday is parsed by name, ignoring case, so "monday" and "Monday" both
            // load.
            m_firstDayOfWeek = (Day)Enum.Parse(typeof(Day), r.ReadString(), true);
            m_trailingTextColor = Color.FromArgb(r.ReadInt32());
            m_titleFillColor = Color.FromArgb(r.ReadInt32());
            m_titleTextColor = Color.FromArgb(r.ReadInt32());
            m_defaultValue = DateTime.FromBinary(r.ReadInt64());

            if (m_control != null)
            {
                MonthCalendar mcal = m_control as MonthCalendar;

                mcal.CalendarDimensions = new Size(m_calendarColumns, m_calendarRows);
                mcal.ShowToday = m_showToday;
                mcal.FirstDayOfWeek = m_firstDayOfWeek;
                mcal.TrailingForeColor = m_trailingTextColor;
                mcal.TitleBackColor = m_titleFillColor;
                mcal.TitleForeColor = m_titleTextColor;
                mcal.SelectionStart = m_defaultValue;
            }
        }

        // V99 binary load
        protected override void LoadControlVersion99(BinaryReader r, uint graphicVersion)
        {
            // The base data comes first in the stream, so it is read before the calendar values.
            base.LoadControlVersion99(r, graphicVersion);

            if (m_control != null)
            {
                MonthCalendar mcal = m_control as MonthCalendar;

                // C# evaluates arguments left to right, so the first Int32 read becomes the width
                // (columns) and the second the height (rows), matching the save order.
                mcal.CalendarDimensions = new Size(r.ReadInt32(), r.ReadInt32());
                mcal.ShowToday = r.ReadBoolean();
                mcal.FirstDayOfWeek = (Day)Enum.Parse(typeof(Day), r.ReadString(), true);
                mcal.TrailingForeColor = Color.FromArgb(r.ReadInt32());
                mcal.TitleBackColor = Color.FromArgb(r.ReadInt32());
                mcal.TitleForeColor = Color.FromArgb(r.ReadInt32());
                mcal.SelectionStart = DateTime.FromBinary(r.ReadInt64());

                OnPropsChanged();
            }
            else
            {
                // With no control, the same eight values are read and discarded so the stream
                // stays aligned for whatever follows.
                r.ReadInt32();
                r.ReadInt32();
                r.ReadBoolean();
                r.ReadString();
                r.ReadInt32();
                r.ReadInt32();
                r.ReadInt32();
                r.ReadInt64();
            }
        }

        // FDS XML SAVE
        protected override void SaveControlProperties(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            XmlAttribute xmlAttr = null;

            if ((eFormat & aaXMLFormat.NonLocalizable) != 0)
            {
                xmlAttr = doc.CreateAttribute(m_xmlAttr_CalendarRows);
                xmlAttr.Value = XmlConvert.ToString(CalendarRows);
                node.Attributes.SetNamedItem(xmlAttr);

                xmlAttr = doc.CreateAttribute(m_xmlAttr_CalendarColumns);
                xmlAttr.Value = XmlConvert.ToString(CalendarColumns);
                node.Attributes.SetNamedItem(xmlAttr);

                xmlAttr = doc.CreateAttribute(m_xmlAttr_ShowToday);
                xmlAttr.Value = XmlConvert.ToString(ShowToday);
                node.Attributes.SetNamedItem(xmlAttr);

                xmlAttr = doc.CreateAttribute(m_xmlAttr_DefaultValue);
                
                // hard-code to the non-localized US format, so the value can be read regardless 
                // of UI locale
                xmlAttr.Value = DefaultValue.ToString(m_Date_Format, CultureInfo.InvariantCulture);
                node.Attributes.SetNamedItem(xmlAttr);
            }

            if ((eFormat & aaXMLFormat.LocalizableProperties) != 0)
            {
                xmlAttr = doc.CreateAttribute(m_xmlAttr_FirstDayOfWeek);
                xmlAttr.Value = FirstDayOfWeek.ToString();
                node.Attributes.SetNamedItem(xmlAttr);

                xmlAttr = doc.CreateAttribute(m_xmlAttr_TitleFillColor);
                xmlAttr.Value = aaColor.ColorToXML(TitleFillColor, false);
                node.Attributes.SetNamedItem(xmlAttr);

                xmlAttr = doc.CreateAttribute(m_xmlAttr_TitleTextColor);
                xmlAttr.Value = aaColor.ColorToXML(TitleTextColor, false);
                node.Attributes.SetNamedItem(xmlAttr);

                xmlAttr = doc.CreateAttribute(m_xmlAttr_TrailingTextColor);
                xmlAttr.Value = aaColor.ColorToXML(TrailingTextColor, false);
                node.Attributes.SetNamedItem(xmlAttr);
            }
        }

        // FDS XML LOAD
        protected override void LoadControlProperties(XmlNode node, uint graphicVersion)
        {
            // Documents with a graphic version of 0 carry no calendar attributes that are read.
            if (graphicVersion >= 1u)
                LoadLatestVersion(node);
        }

        /// <summary>
        /// Every attribute is optional, and a missing one leaves the current value. Values go
        /// through the public setters, so they take effect only when a control exists, and in
        /// design mode each change notifies the container.
        /// </summary>
        private void LoadLatestVersion(XmlNode node)
        {
            XmlNode xmlAttr = node.Attributes.GetNamedItem(m_xmlAttr_CalendarRows);
            if (xmlAttr != null)
                CalendarRows = XmlConvert.ToInt32(xmlAttr.Value);

            xmlAttr = node.Attributes.GetNamedItem(m_xmlAttr_CalendarColumns);
            if (xmlAttr != null)
                CalendarColumns = XmlConvert.ToInt32(xmlAttr.Value);

            xmlAttr = node.Attributes.GetNamedItem(m_xmlAttr_FirstDayOfWeek);
            if (xmlAttr != null)
                FirstDayOfWeek = (Day)Enum.Parse(typeof(Day), xmlAttr.Value);

            xmlAttr = node.Attributes.GetNamedItem(m_xmlAttr_ShowToday);
            // XmlConvert accepts "true", "false", "1" and "0".
            if (xmlAttr != null)
                ShowToday = XmlConvert.ToBoolean(xmlAttr.Value);

            xmlAttr = node.Attributes.GetNamedItem(m_xmlAttr_DefaultValue);
            if (xmlAttr != null)
            {
                try
                {
                    // The string must match the fixed pattern exactly. A FormatException is logged
                    // and skipped, while an out-of-range date that parses is logged by the
                    // DefaultValue setter.
                    DefaultValue = DateTime.ParseExact(xmlAttr.Value, m_Date_Format, 
                        CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    Logger.LogWarning(String.Format("Invalid string {0} specified for property {1} of element {2}. " +
                        "Expected format is {3}", xmlAttr.Value, m_xmlAttr_DefaultValue, 
                        HierarchicalName, m_Date_Format));
                }
            }

            xmlAttr = node.Attributes.GetNamedItem(m_xmlAttr_TitleFillColor);
            if (xmlAttr != null)
            {
                // An empty Color from ColorFromXML counts as invalid: it is logged and the
                // property is left unchanged. The two color attributes below follow the same rule.
                Color color = aaColor.ColorFromXML(xmlAttr.Value);
                if (!color.IsEmpty)
                    TitleFillColor = color;
                else
                    Logger.LogWarning(String.Format("Invalid value specified for property {0} of element {1}",
                        m_xmlAttr_TitleFillColor, HierarchicalName));
            }

            xmlAttr = node.Attributes.GetNamedItem(m_xmlAttr_TitleTextColor);
            if (xmlAttr != null)
            {
                Color color = aaColor.ColorFromXML(xmlAttr.Value);
                if (!color.IsEmpty)
                    TitleTextColor = color;
                else
                    Logger.LogWarning(String.Format("Invalid value specified for property {0} of element {1}",
                        m_xmlAttr_TitleTextColor, HierarchicalName));
            }

            xmlAttr = node.Attributes.GetNamedItem(m_xmlAttr_TrailingTextColor);
            if (xmlAttr != null)
            {
                Color color = aaColor.ColorFromXML(xmlAttr.Value);
                if (!color.IsEmpty)
                    TrailingTextColor = color;
                else
                    Logger.LogWarning(String.Format("Invalid value specified for property {0} of element {1}",
                        m_xmlAttr_TrailingTextColor, HierarchicalName));
            }
            // Called once at the end, whatever attributes were present.
            OnPropsChanged();
        }

        #region DateChanged Event

        /// <summary>
        /// Hooked only at runtime; raises ValueChanged first, then tells the runtime property
        /// manager that "Value" changed if there is one.
        /// </summary>
        private void OnSelectedDateChanged(object sender, DateRangeEventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);

            // When the Runtime is happening we need to send the notification to 
            // HAS so quickscript execution can happen
            if (m_container != null && m_container.DesignMode == aaDesignMode.Runtime &&
                HasRuntimePropertyMgr == true)
            {
                RuntimePropertyMgr.OnPropertyValueChanged("Value");
            }
        }
        #endregion
        /// <summary>
        /// The order of checks decides the result. F5 gives false, and Shift+Home gives false
        /// because Shift is tested before the switch. Ctrl+Home gives true because the switch comes
        /// before the Control test. Ctrl+PageUp gives false, PageUp or PageDown alone gives true,
        /// and arrow keys fall through to false.
        /// </summary>
        public bool IsInputKey(Keys keydata, Keys modifiers)
        {
            // if the function keys
            if (keydata >= Keys.F1 && keydata <= Keys.F24)
            {
                return false;
            }

            // if the shift key is pressed
            if ((modifiers & Keys.Shift) == Keys.Shift)
            {
                return false;
            }

            switch (keydata)
            {
                case Keys.ControlKey:
                case Keys.Home:
                case Keys.End:
                    return true;
            }

            // if control is pressed, return false, else continue below
            if ((modifiers & Keys.Control) == Keys.Control)
            {
                return false;
            }

            // if page key is pressed only
            if (keydata == Keys.Prior || keydata == Keys.Next)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The method name hides the System.DayOfWeek type inside this class, which is why the type
        /// is written out in full here.
        /// </summary>
        public DayOfWeek DayOfWeek()
        {
            // Sunday is the starting value, so Day.Default and any value not listed in the switch
            // both give Sunday.
            DayOfWeek day = System.DayOfWeek.Sunday;

            switch (FirstDayOfWeek)
            {
                case Day.Monday:
                    day = System.DayOfWeek.Monday;
                    break;
                case Day.Tuesday:
                    day = System.DayOfWeek.Tuesday;
                    break;
                case Day.Wednesday:
                    day = System.DayOfWeek.Wednesday;
                    break;
                case Day.Thursday:
                    day = System.DayOfWeek.Thursday;
                    break;
                case Day.Friday:
                    day = System.DayOfWeek.Friday;
                    break;
                case Day.Saturday:
                    day = System.DayOfWeek.Saturday;
                    break;
                case Day.Sunday:
                    day = System.DayOfWeek.Sunday;
                    break;
                case Day.Default:
                    day = System.DayOfWeek.Sunday;
                    break;
            }

            return day;
        }
    }

    /// <summary>
    /// A lossy mapping: only Flat maps to Flat. Every other FlatStyle becomes ThreeD, and every
    /// other aaFlatStyle becomes Standard, so a Popup style comes back as Standard after a round
    /// trip.
    /// </summary>
    internal class aaFlatStyleConverter
    {
        internal static aaFlatStyle ToaaFlatStyle(FlatStyle style)
        {
            if(style == FlatStyle.Flat)
                return aaFlatStyle.Flat;
            
            return aaFlatStyle.ThreeD;
        }

        internal static FlatStyle ToFlatStyle(aaFlatStyle style)
        {
            if(style == aaFlatStyle.Flat)
                return FlatStyle.Flat;
            
            return FlatStyle.Standard;
        }
    }
}
