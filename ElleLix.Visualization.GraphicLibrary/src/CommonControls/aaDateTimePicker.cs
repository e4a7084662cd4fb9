using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Xml;
using System.IO;
using System.Runtime.InteropServices;
using System.Globalization;

using ElleLix.Visualization.GraphicLibraryInternal;
using ElleLix.Visualization.GraphicScriptTypes;
using ElleLix.Visualization.GraphicLibraryPublic;

namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    /// <summary>
    /// Implements a graphic DateTimePicker element
    /// </summary>
    public class aaDateTimePicker : aaCommonControl, IKeyFilter
    {
        /// <summary>
        /// Starts false and is maintained only by the runtime handlers hooked in Initialize. At
        /// design time it never changes.
        /// </summary>
        private bool bDropDownClosed;
        private DateTimePickerFormat m_FormatValue;
        private String m_CustomFormat;
        private Color m_MonthBackground = Color.Empty;
        private Color m_TitleBackground = Color.Empty;
        private Color m_MonthTrailingForeColor = Color.Empty;
        private Color m_TitleForegroundColor = Color.Empty;
        private DateTime m_DefaultValue;

        /// <summary>
        /// Post message from unsafe code
        /// </summary>
        /// <param name="hWnd">window handle</param>
        /// <param name="msg">message id</param>
        /// <param name="wParam">wParam</param>
        /// <param name="lParam">lParam</param>
        /// <returns>true if success else false</returns>
        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern Boolean PostMessage(IntPtr hWnd, Int32 msg,
                                                  Int32 wParam, Int32 lParam);

        private const Int32 WM_LBUTTONDOWN = 0x201; //Left mousebutton down
        private const Int32 WM_LBUTTONUP = 0x202;  //Left mousebutton up

        private const String m_xmlAttr_Format = "Format";
        private const String m_xmlAttr_CustomFormat = "CustomFormat";
        private const String m_xmlAttr_DefaultValue = "DefaultValue";
        private const String m_xmlAttr_MonthBackColor = "MonthBackColor";
        private const String m_xmlAttr_TitleBackColor = "TitleBackColor";
        private const String m_xmlAttr_TitleForeColor = "TitleForeColor";
        private const String m_xmlAttr_MonthTrailingForeColor = "MonthTrailingForeColor";
        /// <summary>
        /// 24-hour clock, month before day, and no fractional seconds. Saving and loading must use
        /// this same pattern.
        /// </summary>
        private const String m_DateTime_Format = "MM/dd/yyyy HH:mm:ss";

        /// <summary>
        /// Constructor for the <see cref="aaDateTimePicker"/> class
        /// </summary>
        internal aaDateTimePicker() 
        {
            m_type = aaGraphicElementType.DateTimePicker;
            m_FormatValue = DateTimePickerFormat.Long;
            m_CustomFormat = String.Empty;
            // These apply only until CreateControl or a load replaces them.
            m_DefaultValue = DateTime.MinValue;
        }

        /// <summary>
        /// Dispose the object
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Create the date time picker Control
        /// </summary>
        /// <returns>the instantiated control</returns>
        /// <remarks> this method will also load the internal content of the custom
        /// control from the subed file</remarks>
        protected override Control CreateControl()
        {
            DateTimePicker picker = new DateTimePicker();
            /* 
             *The aaDateTimePicker graphic element does not
             * maintain the Date/Time information consistently.
             * All @ values are the same. Setting the format and showupdown
             * will reset the value to current date/time. So set the format 
             * and showupdown before setting these default values.
            */
             //Setting rpoperties of date time picker
            picker.Format = DateTimePickerFormat.Long;
            // Value must not be read or assigned above these two lines, because setting them
            // resets it to the current date and time.
            picker.ShowUpDown = false;
            // Only a fresh element takes the picker's own defaults into the fields. A loaded
            // element keeps the values read from the graphic, and the load methods apply them to
            // the control.
            if (!m_bLoaded)
            {
                m_FormatValue = picker.Format;
                m_CustomFormat = picker.CustomFormat;

                m_MonthBackground = picker.CalendarMonthBackground;
                m_TitleBackground = picker.CalendarTitleBackColor;
                m_TitleForegroundColor = picker.CalendarTitleForeColor;
                m_MonthTrailingForeColor = picker.CalendarTrailingForeColor;
                m_DefaultValue = picker.Value;
            }
            return picker;
        }

        /// <summary>
        /// Initialize the control properties
        /// </summary>
        /// <param name="p_parentContainer">container that this control belongs to</param>
        /// <param name="p_owningContainer">container that owns(paints) this object</param>
        /// <param name="p_sharedAmbientData">ambient data shared by all object running
        /// in the package</param>
        /// <param name="p_UILess">True if the object is loaded in the UILess session</param>
        /// <returns>true if the factory methods succeeded, otherwise false</returns>
        /// <remarks>subscibes to events</remarks>
        /// p_parentContainer will be a top level window for top level elements,
        /// and another element or null in other cases
        /// same is the case with p_OwningContainer
        public override bool Initialize(aaGraphicContainer p_parentContainer,
            aaGraphicContainer p_owningContainer, aaSharedAmbientData p_sharedAmbientData, bool p_UILess)
        {
            if (base.Initialize(p_parentContainer, p_owningContainer, p_sharedAmbientData, p_UILess) == false)
                return false;

            DateTimePicker picker = ThisControl;
            // The handlers are hooked only at runtime, so value-change notification and the
            // calendar closing never happen at design time.
            if (m_container != null &&
                 m_container.DesignMode == aaDesignMode.Runtime && picker != null)
            {
                // this the event that is raised when the inner control value changes
                picker.ValueChanged += new EventHandler(OnDateValueChanged);
                picker.DropDown +=new EventHandler(theControl_DropDown);
                picker.CloseUp +=new EventHandler(theControl_CloseUp);
                picker.LostFocus +=new EventHandler(theControl_LostFocus);
                picker.GotFocus +=new EventHandler(theControl_GotFocus);
            }

            return true;
        }

        private void theControl_GotFocus(object sender, EventArgs e)
        {
            bDropDownClosed = true;
        }
        
        private void theControl_DropDown(object sender, EventArgs e)
        {
            bDropDownClosed = false;
        }
        
        private void theControl_CloseUp(object sender, EventArgs e)
        {
            bDropDownClosed = true;
        }

        /// <summary>
        /// This event happens when the focus is lost.
        /// The date method contain method to mock user mouse button click
        /// to close the drop-down CalendarView. This will only happen if calender view 
        /// is open.
        /// In Blue platform, clicking the control will open the drop-down but the focus is not lost unless
        /// user click somewhere outside the control. Clicking on any where else close the drop-down menu and lost the focus
        /// within DataTimePicker control. Both action hence close the calendar view. Hence sending mouse down and  mouse up will close the 
        /// calendar view unncessessaryly.
        /// </summary>
        /// <param name="sender">sender as typical convention</param>
        /// <param name="e">event arguments</param>
        private void theControl_LostFocus(object sender, EventArgs e)
        {
            Version osVersion = Environment.OSVersion.Version;
            // The synthetic click runs only when the reported Windows version is below 6.0, or is
            // exactly 6.0 with no service pack. On every later version this handler returns at
            // once and leaves the calendar alone.
            if ((osVersion.Major > 6)
                || (osVersion.Major == 6 && osVersion.Minor > 0)
                || (osVersion.Major == 6 && osVersion.Minor == 0 && !string.IsNullOrEmpty((Environment.OSVersion.ServicePack))))
            {
                return;
            }
            // bDropDownClosed is false only between a DropDown and the next CloseUp or GotFocus,
            // so the click is posted only while the calendar is open. Clicking the drop-down
            // button toggles the calendar, so posting it while the calendar is closed would open
            // it instead.
            if (!bDropDownClosed)
            {
                Int32 rightSide = ThisControl.Width - 10; //Middle of the dropdown-button
                Int32 centerOffset = ThisControl.Height / 2;
                // Packs the click point into lParam as x in the low 16 bits and y in the high 16
                // bits. For a control 120 wide and 24 high: x = 110, y = 12, so lParam = 110 + (12
                // << 16) = 786542. The point is 10 pixels in from the right edge, over the
                // drop-down button.
                Int32 mouseLoc = rightSide + (centerOffset << 16); //Bitwise shift for Xpos + YPos
                //Click the "dropdown" button to close an open calendar
                PostMessage(ThisControl.Handle, WM_LBUTTONDOWN, 1, mouseLoc);
                // The messages are posted, not sent, so they are handled after the focus change
                // finishes. wParam 1 marks the left button as held, and the button-up completes
                // the click that the button-down started.
                PostMessage(ThisControl.Handle, WM_LBUTTONUP, 1, mouseLoc);
            }
        }

        /// <summary>
        /// Uninitialize the control properties
        /// </summary>
        /// <returns>true if the initialization succeeded, otherwise false</returns>
        /// <remarks>un subscibes to events</remarks>
        public override void Uninitialize()
        {
            //Unhook events registered in Initialize
            DateTimePicker picker = ThisControl;
            if (m_container != null &&
                 m_container.DesignMode == aaDesignMode.Runtime && picker != null)
            {
                // Only ValueChanged is unhooked here. A new delegate for the same method and
                // instance matches the one added in Initialize.
                picker.ValueChanged -= new EventHandler(OnDateValueChanged);
            }

            base.Uninitialize();
        }

        /// <summary>
        /// This property returns the graphic element type
        /// </summary>
        /// <value>Element type is DateTimePicker</value>
        public override aaGraphicElementType Type
        {
            get
            {
                return aaGraphicElementType.DateTimePicker;
            }
        }
        /// <summary>
        /// This property indicates whether the object should stay at the drawn dimensions.
        /// If not, 
        /// </summary>
        /// <value>false</value>
        public override bool CanChangeHeight
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Return the animation type that this element requires by default. 
        /// </summary>
        /// <value>Animation Type is DateTimePicker</value>
        /// <remarks>This value can be overridden by the Animations property - unless specified otherwise in this
        /// properties remarks</remarks>
        public override aaAnimationType RequiredAnimation
        {
            get
            {
                return aaAnimationType.DateTimePicker;
            }
        }

        /// <summary>
        /// Returns the animation types this element supports using the <c>Animations</c> property,
        /// specified as the bitwise union of <c>aaAnimationType</c> values. Some of the available
        /// animations may not be available depending on the configuration of the element.
        /// </summary>
        /// <value>Animation Type is All</value>
        public override aaAnimationType SupportedAnimations
        {
            get
            {
                aaAnimationType result = base.SupportedAnimations;

                // Removes the fill, text, blink and size animations, in line with
                // SupportsTextColor and SupportsFillColor returning false.
                result &= ~(aaAnimationType.FillColor | aaAnimationType.Blink | aaAnimationType.Size | aaAnimationType.TextColor | aaAnimationType.TextContent | aaAnimationType.BlinkFillColor | aaAnimationType.BlinkTextColor);
                return result;
            }
        }
        /// <summary>
        /// Indicates whether the object supports the Text Color fillstyle. If so, the 
        /// property browser will display the TestColor property.
        /// </summary>
        /// <value>false</value>
        protected internal override bool SupportsTextColor
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Indicates whether the object supports the Fill Color. If so, the property browers
        /// will display the FillColor property for this object.
        /// </summary>
        /// <value>false</value>
        protected internal override bool SupportsFillColor
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the Text Color
        /// </summary>
        /// <value>The Text color.</value>
        [Browsable(false)]
        public override aaFillStyle TextColor
        {
            get
            {
                return base.TextColor;
            }
            set
            {
                base.TextColor = value;
            }
        }

        /// <summary>
        /// Gets the Fill Color
        /// </summary>
        /// <value>The fill color.</value>
        [Browsable(false)]
        public override aaFillStyle FillColor
        {
            get
            {
                return base.FillColor;
            }
            set
            {
                base.FillColor = value;
            }
        }

        /// <summary>
        /// This event is called when the data has changed. This may be due to the time interval or 
        /// because of any error condition occured while generating the data.
        /// </summary>
        internal override event EventHandler ValueChanged;

        /// <summary>
        /// Get / Set the default value of the control
        /// </summary>
        /// <value>
        /// object that contains date and time data
        /// </value>
        /// <remarks>
        /// The value is DateTime
        /// get method just return the DefaultValue
        /// set method will validate the input if its a valid DateTime
        /// and if converts it to DateTime then calls DefaultValue set method
        /// </remarks>
        [Browsable(false)]
        public override object Value
        {
            get
            {
                // Returns the picker's current date and time whenever a control exists, so at
                // runtime this is the live value, not the saved default.
                return DefaultValue;
            }
            set
            {
                DateTime result = DateTime.MinValue;
                try
                {
                    // Text input is parsed with the user's default culture, not the invariant
                    // culture used by the XML format. A null input converts to DateTime.MinValue,
                    // which the range check in DefaultValue then rejects.
                    result = System.Convert.ToDateTime(value, aaData.UserDefaultCultureInfo);
                }
                catch (Exception)
                {
                    // On a failed conversion the current value is kept and only a warning is
                    // logged.
                    ElleLix.Diagnostics.Logger.LogWarning(String.Format("Unable to convert {0} to DateTime in {1}", value, this.Name));
                    return;
                }

                DefaultValue = result;
            }
        }

        /// <summary>
        /// Gets or sets the default value
        /// </summary>
        /// <value>
        /// Date and Time
        /// </value>
        /// <remarks>
        /// This is a localizable property
        /// </remarks>
        [aaLocalizedCategory("Category.Appearance")]
        [aaLocalizedDescription("DateTimePicker.DefaultValue")]
        public DateTime DefaultValue
        {
            get
            {
                DateTimePicker picker = ThisControl;
                if (picker == null)
                {
                    return m_DefaultValue;
                }
                return picker.Value;
            }

            set
            {
                DateTimePicker picker = ThisControl;
                // An equal value does nothing: no undo entry and no OnPropsChanged. Without a
                // control the setter is ignored, and m_DefaultValue is not updated either.
                if (picker != null && picker.Value != value)
                {
                    // DateTimePicker throws when Value is set outside MinDate..MaxDate, so
                    // out-of-range input is logged and dropped, leaving the current value
                    // unchanged.
                    if (value >= picker.MinDate && value <= picker.MaxDate)
                    {
                        if (m_container != null && m_container.DesignMode == aaDesignMode.Design)
                        {
                            // Raised before the assignment, so picker.Value still holds the old
                            // value that undo needs.
                            m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.DefaultValue, value, picker.Value);
                        }
                        picker.Value = value;
                        // The field is read back from the picker so it matches what the control
                        // actually holds.
                        m_DefaultValue = picker.Value;
                        OnPropsChanged();
                    }
                    else
                    {
                        ElleLix.Diagnostics.Logger.LogWarning(String.Format("Attempt to set out of range value for {0}", this.Name));
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the desired display format
        /// </summary>
        /// <value>
        /// arbitrary date and time
        /// </value>
        [aaLocalizedCategory("Category.Appearance")]
        [aaLocalizedDescription("DateTimePicker.Format")]
        [DefaultValue(DateTimePickerFormat.Long)]
        [RefreshProperties(RefreshProperties.All)]
        public DateTimePickerFormat Format
        {
            get
            {
                DateTimePicker picker = ThisControl;
                if (picker == null)
                {
                    return m_FormatValue;
                }
                return ThisControl.Format;
            }
            set
            {
                DateTimePicker picker = ThisControl;
                // Nothing happens without a container, even if a control exists.
                if (picker != null && picker.Format != value && m_container != null)
                {
                    // only for the design time (i.e. SubEd), we raise the event to 
                    // allow for Undo / Redo
                    if (m_container.DesignMode == aaDesignMode.Design)
                    {
                        m_container.OnGraphicElementPropertyValueChanged(
                            this, aaPropertyName.Format, value, picker.Format);
                    }
                    
                    //Format is custom 
                    if(picker.Format == DateTimePickerFormat.Custom || value == DateTimePickerFormat.Custom)
                    {
                        // GetCurrentProperties makes CustomFormat read-only unless Format is
                        // Custom. Cached descriptors would keep the old read-only state when
                        // switching into or out of Custom.
                        ClearPropertyDescriptorsCache();
                    }

                    picker.Format = value;
                    m_FormatValue = picker.Format;
                    
                    if (picker.Format == DateTimePickerFormat.Custom)
                    {
                        // A Custom format with an empty pattern falls back to the current
                        // culture's long date pattern so the control does not show blank text.
                        // This is set on the picker directly, so no undo entry is raised for it.
                        if (picker.CustomFormat == null || picker.CustomFormat == String.Empty)
                        {
                            picker.CustomFormat = DateTimeFormatInfo.CurrentInfo.LongDatePattern;
                        }
                    }
                    OnPropsChanged();
                }
            }
        }
        /// <summary>
        /// Gets or sets the custom format
        /// </summary>
        /// <value>
        /// format string non null string
        /// </value>
        [aaLocalizedCategory("Category.Appearance")]
        [aaLocalizedDescription("DateTimePicker.CustomFormat")]
        public String CustomFormat
        {
            get
            {
                DateTimePicker picker = ThisControl;
                // Falls back to the stored field when the picker has no custom format.
                if (picker == null || ThisControl.CustomFormat == null)
                {
                    return m_CustomFormat;
                }
                return ThisControl.CustomFormat;
            }
            set
            {
                DateTimePicker picker = ThisControl;
                // Like Format, this needs a container. An unchanged value raises no undo entry.
                if (picker != null &&  picker.CustomFormat != value && m_container != null)
                {
                    // only for the design time (i.e. SubEd), we raise the event to 
                    // allow for Undo / Redo
                    if (m_container.DesignMode == aaDesignMode.Design)
                    {
                        m_container.OnGraphicElementPropertyValueChanged(
                            this, aaPropertyName.CustomFormat, value, picker.CustomFormat);
                    }
                    ThisControl.CustomFormat = value;
                    m_CustomFormat = ThisControl.CustomFormat;
                    OnPropsChanged();
                }
            }
        }

        /// <summary>
        /// private property that returns the internal control
        /// </summary>
        /// <value>
        /// internal DateTimePicker control
        /// </value>
        [Browsable(false)]
        private DateTimePicker ThisControl
        {
            get
            {
                // Null when there is no control yet or when it is not a DateTimePicker.
                if (m_control == null)
                    return null;
                else
                    return m_control as DateTimePicker;
            }
        }

        /// <summary>
        /// gets set control month background color
        /// </summary>
        /// <value>
        /// month background is colored with this
        /// </value>
        [Browsable(false)]         
        public Color MonthBackColor
        {
            get
            {
                DateTimePicker picker = ThisControl;
                if (picker == null)
                {
                    return m_MonthBackground;
                }
                return picker.CalendarMonthBackground;
            }
            set
            {
                DateTimePicker picker = ThisControl;
                if (picker != null && picker.CalendarMonthBackground != value)
                {
                    if (m_container != null && m_container.DesignMode == aaDesignMode.Design)
                    {
                        m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.MonthBackColor, value, picker.CalendarMonthBackground);
                    }
                    picker.CalendarMonthBackground = value;
                    // As with the other colour setters, undo is raised before the assignment and
                    // the field is read back from the picker. An equal colour does nothing.
                    m_MonthBackground = picker.CalendarMonthBackground;
                    OnPropsChanged();
                }
            }
        }

        /// <summary>
        /// gets set month trailing forecolor
        /// </summary>
        /// <value>
        /// the back color of the month
        /// </value>
        /// <remarks>
        /// </remarks>
        [Browsable(false)]
        public Color MonthTrailingForeColor
        {
            get
            {
                DateTimePicker picker = ThisControl;
                if (picker == null)
                {
                    return m_MonthTrailingForeColor;
                }
                return picker.CalendarTrailingForeColor;
            }
            set
            {
                DateTimePicker picker = ThisControl;
                if (picker != null && picker.CalendarTrailingForeColor!= value)
                {
                    if (m_container != null && m_container.DesignMode == aaDesignMode.Design)
                    {
                        m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.TrailingForeColor, value, picker.CalendarTrailingForeColor);
                    }
                    picker.CalendarTrailingForeColor = value;
                    m_MonthTrailingForeColor = picker.CalendarTrailingForeColor;
                    OnPropsChanged();
                }
            }
        }

        /// <summary>
        /// gets set control title background color
        /// </summary>
        /// <value>
        /// title background color
        /// </value>
        /// <remarks>
        /// </remarks>
        [Browsable(false)]
        public Color TitleBackColor
        {
            get
            {
                DateTimePicker picker = ThisControl;
                if (picker == null)
                {
                    return m_TitleBackground;
                }
                return picker.CalendarTitleBackColor;
            }
            set
            {
                DateTimePicker picker = ThisControl;
                if (picker != null && picker.CalendarTitleBackColor != value)
                {
                    if (m_container != null && m_container.DesignMode == aaDesignMode.Design)
                    {
                        m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.TitleBackColor, value, picker.CalendarTitleBackColor);
                    }
                    picker.CalendarTitleBackColor = value;
                    m_TitleBackground = picker.CalendarTitleBackColor;
                    OnPropsChanged();
                }
            }
        }

        /// <summary>
        /// gets set title forecolor
        /// </summary>
        /// <value>
        /// title foreground color
        /// </value>
        /// <remarks>
        /// </remarks>
        [Browsable(false)]
        public Color TitleForeColor
        {
            get
            {
                DateTimePicker picker = ThisControl;
                if (picker == null)
                {
                    return m_TitleForegroundColor;
                }
                return picker.CalendarTitleForeColor;
            }
            set
            {
                DateTimePicker picker = ThisControl;
                if (picker != null && picker.CalendarTitleForeColor != value)
                {
                    if (m_container != null && m_container.DesignMode == aaDesignMode.Design)
                    {
                        m_container.OnGraphicElementPropertyValueChanged(this, aaPropertyName.TitleForeColor, value, picker.CalendarTitleForeColor);
                    }
                    picker.CalendarTitleForeColor = value;
                    m_TitleForegroundColor = picker.CalendarTitleForeColor;
                    OnPropsChanged();
                }
            }
        }

        /// <summary>
        /// gets or sets The minimum allowable date and time value that can be specified in the
        /// control.
        /// </summary>
        /// <value>
        /// date time
        /// </value>
        /// <remarks>
        /// </remarks>
        [Browsable(false)]
        public DateTime MinDate 
        {
            get
            {
                DateTimePicker picker = ThisControl;
                if (picker == null)
                {
                    // Without a control this returns DateTime.MinValue, not the picker's own lower
                    // limit.
                    return DateTime.MinValue;
                }
                return picker.MinDate;
            }

            set
            {
                DateTimePicker picker = ThisControl;
                if (picker != null)
                {
                    // The picker throws if the value is outside its supported range.
                    picker.MinDate = value;
                }
                else
                {
                    Diagnostics.Logger.LogError("Cannot set MinDate on the date time picker");
                }
            }
        }

        /// <summary>
        /// gets or sets The maximum allowable date and time value that can be specified in the
        /// control.
        /// </summary>
        /// <value>
        /// datetime
        /// </value>
        /// <remarks>
        /// </remarks>
        [Browsable(false)]
        public DateTime MaxDate 
        {
            get
            {
                DateTimePicker picker = ThisControl;
                if (picker == null)
                {
                    // Without a control this returns DateTime.MaxValue, not the picker's own upper
                    // limit.
                    return DateTime.MaxValue;
                }
                return picker.MaxDate;
            }

            set
            {
                DateTimePicker picker = ThisControl;
                if (picker != null)
                {
                    picker.MaxDate = value;
                }
                else
                {
                    Diagnostics.Logger.LogError("Cannot set MinDate on the date time picker");
                }
            }
        }

        /// <summary>
        /// disable custom format property if format is not set to custom
        /// </summary>
        /// <param name="attributes">unused parameter</param>
        /// <returns>property descriptor after disabling the custom format property</returns>
        public override PropertyDescriptorCollection GetCurrentProperties
                                                  (Attribute[] attributes)
        {
            PropertyDescriptorCollection pdc = base.GetCurrentProperties(attributes);
            PropertyDescriptor customFormatPD = pdc.Find(m_xmlAttr_CustomFormat, false);
            if (customFormatPD != null)
            {
                // The descriptor is replaced at its old index so the property browser keeps its
                // order.
                int customPDIndex = pdc.IndexOf(customFormatPD);
                pdc.Remove(customFormatPD);
                
                // Editable only when the container is writable and Format is Custom.
                aaCustomPropertyDescriptor customPD = new aaCustomPropertyDescriptor(customFormatPD, m_container.ReadOnly ||
                                                                                     (this.Format != DateTimePickerFormat.Custom));
                pdc.Insert(customPDIndex, customPD);
            }
            
            return pdc;
        }

        /// <summary>
        /// raises the ValueChanged event when the inner control fires ValueChanged event
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="e">event arg</param>
        private void OnDateValueChanged(object sender, EventArgs e)
        {
            // raise our own event when the inner control fires OnValueChanged
            if (ValueChanged != null)
            {
                // Raised with this element as sender, not the inner picker.
                ValueChanged(this, EventArgs.Empty);
            }
            if (m_container != null &&
                m_container.DesignMode == aaDesignMode.Runtime &&
                this.HasRuntimePropertyMgr == true)
            {
                // Reported under the name "Value", which maps to the picker's current value
                // through the Value getter.
                this.RuntimePropertyMgr.OnPropertyValueChanged("Value");
            }
        }

        /// <summary>
        /// Deserialize the data of the inner control from the input
        /// binary stream
        /// </summary>
        /// <param name="r">binary reader object</param>
        /// <param name="graphicVersion">graphic version of the deserialized graphic</param>
        protected override void LoadControlProperties(System.IO.BinaryReader r, UInt32 graphicVersion)
        {
            // The read order must match SaveControlProperties exactly: format name, custom format,
            // five ARGB colours, then the Int64 value. The format name is matched ignoring case.
            m_FormatValue = (DateTimePickerFormat)
                                Enum.Parse(typeof(DateTimePickerFormat), r.ReadString(), true);
            m_CustomFormat = r.ReadString();

            m_MonthBackground = Color.FromArgb(r.ReadInt32());
            // The calendar foreground colour is applied to the control but has no field, so
            // without a control it is lost.
            Color calFGColor = Color.FromArgb(r.ReadInt32());
            m_TitleBackground = Color.FromArgb(r.ReadInt32());
            m_TitleForegroundColor = Color.FromArgb(r.ReadInt32());
            m_MonthTrailingForeColor = Color.FromArgb(r.ReadInt32());
            m_DefaultValue = DateTime.FromBinary(r.ReadInt64());

            DateTimePicker picker = m_control as DateTimePicker;
            if (picker != null)
            {
                // Format is applied before Value because setting the format resets the value.
                picker.Format = m_FormatValue;
                picker.CustomFormat = m_CustomFormat;

                picker.CalendarMonthBackground = m_MonthBackground;
                picker.CalendarForeColor = calFGColor;
                picker.CalendarTitleBackColor = m_TitleBackground;
                picker.CalendarTitleForeColor = m_TitleForegroundColor;
                picker.CalendarTrailingForeColor = m_MonthTrailingForeColor;
                picker.Value = m_DefaultValue;
            }
        }
        /// <summary>
        /// Load all the serialized properties of this date time picker from the graphic
        /// </summary>
        /// <param name="r">binary reader object</param>
        /// <param name="graphicVersion">graphic version of the deserialized graphic</param>
        protected override void LoadControlVersion99(System.IO.BinaryReader r, UInt32 graphicVersion)
        {
            base.LoadControlVersion99(r, graphicVersion);

            DateTimePicker picker = m_control as DateTimePicker;
            if (picker != null)
            {
                picker.Format = (DateTimePickerFormat)
                                 Enum.Parse(typeof(DateTimePickerFormat), r.ReadString(), true);
                picker.CustomFormat = r.ReadString();

                picker.CalendarMonthBackground = Color.FromArgb(r.ReadInt32());
                picker.CalendarForeColor = Color.FromArgb(r.ReadInt32());
                picker.CalendarTitleBackColor = Color.FromArgb(r.ReadInt32());
                picker.CalendarTitleForeColor = Color.FromArgb(r.ReadInt32());
                picker.CalendarTrailingForeColor = Color.FromArgb(r.ReadInt32());
                picker.Value = DateTime.FromBinary(r.ReadInt64());
                // OnPropsChanged runs only when a control received the values.
                OnPropsChanged();
            }
            else
            {
                // With no control the same fields are still read and discarded, so the reader
                // stays aligned for whatever follows in the stream.
                r.ReadString();
                r.ReadString();

                r.ReadInt32();
                r.ReadInt32();
                r.ReadInt32();
                r.ReadInt32();
                r.ReadInt32();
                r.ReadInt64();
            }
        }
        /// <summary>
        /// Designed to Save the contents of controls.
        /// </summary>
        /// <param name="w">stream the date time picker control will serialize its
        /// own data to such as forecolor etc.</param>
        protected override void SaveControlProperties(System.IO.BinaryWriter w)
        {

            //calendar properties
            DateTimePicker picker = m_control as DateTimePicker;
            w.Write(picker.Format.ToString());
            String CustomFormat = picker.CustomFormat;
            if (CustomFormat == null)
            {
                // BinaryWriter throws on a null string, and the loader always expects a string
                // here, so null is written as empty.
                CustomFormat = String.Empty;
            }

            w.Write(CustomFormat);

            w.Write(picker.CalendarMonthBackground.ToArgb());
            w.Write(picker.CalendarForeColor.ToArgb());
            w.Write(picker.CalendarTitleBackColor.ToArgb());
            w.Write(picker.CalendarTitleForeColor.ToArgb());
            w.Write(picker.CalendarTrailingForeColor.ToArgb());
            // ToBinary keeps the DateTimeKind, which DateTime.FromBinary restores on load.
            w.Write(picker.Value.ToBinary());
        }

        /// <summary>
        /// Save object properties to xml
        /// </summary>
        /// <param name="doc">XML document that serializer is writing too</param>
        /// <param name="node">parent node where to add child nodes</param>
        /// <param name="eFormat">save format</param>
        /// <returns>true if any properties were saved</returns>
        /// <remarks>
        /// <para>Localizable format - properties of type aaFillStyle and their
        /// associated event bindings get saved</para>
        /// <para>NonLocalizable format - all other properties get saved</para>
        /// </remarks>
        protected override void SaveControlProperties(XmlDocument doc, XmlNode node,
                                    aaXMLFormat eFormat)
        {
            XmlAttribute attr = null;
            if ((eFormat & aaXMLFormat.NonLocalizable) != 0)
            {
                // save non localizable properties
                if (Format == DateTimePickerFormat.Custom)
                {
                    attr = doc.CreateAttribute(m_xmlAttr_CustomFormat);
                    attr.Value = CustomFormat;
                    node.Attributes.SetNamedItem(attr);
                }
                else
                {
                    attr = doc.CreateAttribute(m_xmlAttr_Format);
                    attr.Value = Format.ToString();
                    node.Attributes.SetNamedItem(attr);
                }

                attr = doc.CreateAttribute(m_xmlAttr_DefaultValue);
                // A fixed invariant pattern makes the file read back the same under any user
                // culture. It has whole-second precision, so milliseconds are dropped.
                attr.Value = DefaultValue.ToString(m_DateTime_Format, CultureInfo.InvariantCulture);
                node.Attributes.SetNamedItem(attr);
            }

            // save localizable properties
            if ((eFormat & aaXMLFormat.LocalizableProperties) != 0)
            {
                // Colours are written only when the localizable flag is set, independently of the
                // non-localizable properties above.
                attr = doc.CreateAttribute(m_xmlAttr_MonthBackColor);
                attr.Value = aaColor.ColorToXML(MonthBackColor, false);
                node.Attributes.SetNamedItem(attr);

                attr = doc.CreateAttribute(m_xmlAttr_MonthTrailingForeColor);
                attr.Value = aaColor.ColorToXML(MonthTrailingForeColor, false);
                node.Attributes.SetNamedItem(attr);

                attr = doc.CreateAttribute(m_xmlAttr_TitleBackColor);
                attr.Value = aaColor.ColorToXML(TitleBackColor, false);
                node.Attributes.SetNamedItem(attr);

                attr = doc.CreateAttribute(m_xmlAttr_TitleForeColor);
                attr.Value = aaColor.ColorToXML(TitleForeColor, false);
                node.Attributes.SetNamedItem(attr);
            }
        }

        /// <summary>
        /// Load object properties from xml
        /// </summary>
        /// <param name="node">Xml Node(s) whose attributes this container needs to load</param>
        /// <param name="graphicVersion">version of the graphic deserialising</param>
        /// <remarks>
        /// <para>if some of the properties could not be parsed, they will be set to
        /// their default values</para>
        /// <para>Localizable format - properties of type aaFillStyle and their
        /// associated event bindings get loaded</para>
        /// <para>NonLocalizable format - all other properties get loaded</para>
        /// </remarks>
        protected override void LoadControlProperties(XmlNode node, uint graphicVersion)
        {
            // Graphics below version 1 load nothing from XML, and the control keeps its current
            // settings.
            if (graphicVersion >= 1u)
            {
                LoadLatestVersion(node);
            }
        }
        
        /// <summary>
        /// Load object properties from xml
        /// </summary>
        /// <param name="node">XmlNode whose attributes this container needs to read</param>
        private void LoadLatestVersion(XmlNode node)
        {
            // Loading goes through the public setters, so in design mode each changed property
            // also raises the undo event, and values equal to the current ones are skipped.
            XmlNode datePicerAttrib = node.Attributes.GetNamedItem(m_xmlAttr_Format);
            if (datePicerAttrib != null)
            {
                // This parse is case-sensitive and is not caught, so an unknown format name throws
                // out of the load.
                Format = (DateTimePickerFormat)
                            Enum.Parse(typeof(DateTimePickerFormat), datePicerAttrib.Value);
            }
            else
            {
                datePicerAttrib = node.Attributes.GetNamedItem(m_xmlAttr_CustomFormat);
                if (datePicerAttrib != null)
                {
                    // Format is set first because switching to Custom may fill in the long date
                    // pattern. The saved pattern then overwrites it.
                    Format = DateTimePickerFormat.Custom;
                    CustomFormat = datePicerAttrib.Value;
                }
            }

            // DefaultValue is loaded after Format because changing the format resets the picker's
            // value.
            datePicerAttrib = node.Attributes.GetNamedItem(m_xmlAttr_DefaultValue);
            if (datePicerAttrib != null)
            {
                try
                {
                    DefaultValue = DateTime.ParseExact(datePicerAttrib.Value, 
                        m_DateTime_Format, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    // Only FormatException is caught. A badly formatted value leaves the current
                    // value in place.
                    Diagnostics.Logger.LogWarning(string.Format("Invalid string {0} specified for property {1} of element {2}. Expected format is {3}", 
                    datePicerAttrib.Value, m_xmlAttr_DefaultValue, 
                    HierarchicalName, m_DateTime_Format));
                }
            }

            datePicerAttrib = node.Attributes.GetNamedItem(m_xmlAttr_MonthBackColor);
            if (datePicerAttrib != null)
            {
                Color tmp = 
                    aaColor.ColorFromXML(datePicerAttrib.Value);
                // An unparseable colour yields an empty Color. It is logged and the current colour
                // is kept.
                if (tmp.IsEmpty == false)
                {
                    MonthBackColor = tmp;
                }
                else
                {
                    Diagnostics.Logger.LogWarning(string.Format( 
                        "Invalid value specified for property {0} of element {1}",
                            m_xmlAttr_MonthBackColor, HierarchicalName));
                }
            }

            datePicerAttrib = node.Attributes.GetNamedItem(m_xmlAttr_MonthTrailingForeColor);
            if (datePicerAttrib != null)
            {
                Color tmp = 
                    aaColor.ColorFromXML(datePicerAttrib.Value);
                if (tmp.IsEmpty == false)
                {
                    MonthTrailingForeColor = tmp;
                }
                else
                {
                    Diagnostics.Logger.LogWarning(string.Format( 
                            "Invalid value specified for property {0} of element {1}",
                            m_xmlAttr_MonthTrailingForeColor, HierarchicalName));
                }
            }

            datePicerAttrib = node.Attributes.GetNamedItem(m_xmlAttr_TitleForeColor);
            if (datePicerAttrib != null)
            {
                Color tmp = 
                    aaColor.ColorFromXML(datePicerAttrib.Value);
                if (tmp.IsEmpty == false)
                {
                    TitleForeColor = tmp;
                }
                else
                {
                    Diagnostics.Logger.LogWarning(string.Format( 
                                    "Invalid value specified for property {0} of element {1}",
                                    m_xmlAttr_TitleForeColor, HierarchicalName));
                }
            }

            datePicerAttrib = node.Attributes.GetNamedItem(m_xmlAttr_TitleBackColor);
            if (datePicerAttrib != null)
            {
                Color tmp = 
                    aaColor.ColorFromXML(datePicerAttrib.Value);
                if (tmp.IsEmpty == false)
                {
                    TitleBackColor = tmp;
                }
                else
                {
                    Diagnostics.Logger.LogWarning(string.Format( 
                                    "Invalid value specified for property {0} of element {1}",
                                    m_xmlAttr_TitleBackColor, HierarchicalName));
                }
            }
            // Raised once after all attributes, in addition to the calls made by the individual
            // setters.
            OnPropsChanged();
        }

        /// <summary>
        /// indicates if the keydata is the input key we care of
        /// </summary>
        /// <param name="keydata">key pressed</param>
        /// <param name="modifiers">key modifier such as ctrl</param>
        /// <returns>
        /// true if the key is input key we care of
        /// </returns>
        public bool IsInputKey(System.Windows.Forms.Keys keydata, 
                               System.Windows.Forms.Keys modifiers)
        {
            // we are interested in all function keys but F4 that open up the drop down menu
            if (keydata >= Keys.F1 && keydata <= Keys.F24)
            {
                // Of the function keys only F4, which opens the drop-down, returns true.
                return keydata == Keys.F4;
            }

            // allow SHIFT key as well
            if ((modifiers & Keys.Shift) == System.Windows.Forms.Keys.Shift)
            {
                // Any other key with Shift held returns false.
                return false;
            }

            switch (keydata)
            {
                case Keys.ControlKey:
                case Keys.Home:
                case Keys.End:
                    // These return true even when Control is held, because they are checked before
                    // the Control test.
                    return true;
            }

            if ((modifiers & Keys.Control) == System.Windows.Forms.Keys.Control)
            {
                // Any other key combined with Control returns false.
                return false;
            }
            // All remaining keys without Shift or Control return true.
            return true;
        }
    }
}
