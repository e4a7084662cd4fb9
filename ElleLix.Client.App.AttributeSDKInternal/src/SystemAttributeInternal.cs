namespace ElleLix.Client.App.AttributeSDKInternal
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using ElleLix.Client.HostContracts;
    using ElleLix.Client.RuntimeData;

    /// <summary>
    /// Class for implementing SystemAttributeInternal extension
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [System.ComponentModel.Composition.Export(typeof(IExtension))]
    public class SystemAttributeInternal : SystemGroup, ISystemAttributeInternal, IViewAppAttributeInternal, IExtension
    {
        #region Private Constants
        /// <summary>
        /// Type of the extenstion
        /// This is important for un publishing the system tag
        /// </summary>
        private const string TypeName = "ElleLix.Client.App.SystemAttribute.Internal";

        /// <summary>
        /// The millisecond.
        /// </summary>
        private const string MSecConstant = "MyViewApp.System.Msec";
        /// <summary>
        /// The second.
        /// </summary>
        private const string SecondConstant = "MyViewApp.System.Second";
        /// <summary>
        /// The minute.
        /// </summary>
        private const string MinuteConstant = "MyViewApp.System.Minute";
        /// <summary>
        /// The hour.
        /// </summary>
        private const string HourConstant = "MyViewApp.System.Hour";
        /// <summary>
        /// The day.
        /// </summary>
        private const string DayConstant = "MyViewApp.System.Day";
        /// <summary>
        /// The month.
        /// </summary>
        private const string MonthConstant = "MyViewApp.System.Month";
        /// <summary>
        /// The year.
        /// </summary>
        private const string YearConstant = "MyViewApp.System.Year";
        /// <summary>
        /// The date.
        /// </summary>
        private const string DateConstant = "MyViewApp.System.Date";
        /// <summary>
        /// The time.
        /// </summary>
        private const string TimeConstant = "MyViewApp.System.Time";
        /// <summary>
        /// The date time.
        /// </summary>
        private const string DateTimeConstant = "MyViewApp.System.DateTime";
        /// <summary>
        /// The date string.
        /// </summary>
        private const string DateStringConstant = "MyViewApp.System.DateString"; 
        /// <summary>
        /// The time string.
        /// </summary>
        private const string TimeStringConstant = "MyViewApp.System.TimeString";
        #endregion

        #region Registration of attributes
        /// <summary>
        /// Array of system tags that will be registered and futher 
        /// used for pushing/pulling data from Attribute Manager
        /// </summary>
        private readonly string[] systemTags =
        {
           MSecConstant,
           SecondConstant,   
           MinuteConstant,
           HourConstant,
           DayConstant,
           MonthConstant,
           YearConstant,
           DateConstant,
           TimeConstant,
           DateTimeConstant,
           DateStringConstant,
           TimeStringConstant,
        };

        /// <summary>
        /// The twelve time tags are registered once per instance. The class exposes only getters,
        /// so these values come from the attribute manager and are never written here.
        /// </summary>
        public SystemAttributeInternal()
        {
            // Registering the system tags (attributes) 
            RegisterAttributes(systemTags);
        }
        #endregion

        #region IExtension interface implementation
        /// <summary>
        /// ExtensionTypeName property
        /// </summary>
        public string ExtensionTypeName
        {
            // Identifies this extension when its system tags are unpublished.
            get { return TypeName; }
        }
        #endregion

        /// <summary>
        /// Current msec
        /// </summary>
        public int Millisecond
        {
            // A bound value is required; before the first update the read throws instead of
            // returning 0.
            get { return ReadIntTypeAttributeValue(MSecConstant); }
        }
        /// <summary>
        /// Current second
        /// /scripting:Second -int
        /// </summary>
        public int Second
        {
            get { return ReadIntTypeAttributeValue(SecondConstant); }
        }
        /// <summary>
        /// Current minute
        /// /scripting:Minute -int
        /// </summary>
        public int Minute
        {
            get { return ReadIntTypeAttributeValue(MinuteConstant); }
        }
        /// <summary>
        /// Current hour
        /// /scripting:Hour -int
        /// </summary>
        public int Hour
        {
            get { return ReadIntTypeAttributeValue(HourConstant); }
        }
        /// <summary>
        /// Current day
        /// /scripting:Day -int
        /// </summary>
        public int Day
        {
            get { return ReadIntTypeAttributeValue(DayConstant); }
        }
        /// <summary>
        /// Current month
        /// /scripting:Month -int
        /// </summary>
        public int Month
        {
            get { return ReadIntTypeAttributeValue(MonthConstant); }
        }
        /// <summary>
        /// Current year
        /// /scripting:Year -int
        /// </summary>
        public int Year
        {
            get { return ReadIntTypeAttributeValue(YearConstant); }
        }
        /// <summary>
        /// Current date
        /// /scripting:Date -DateTime
        /// </summary>
        public DateTime Date
        {
            // ToLocalTime treats a Kind of Unspecified as UTC and leaves Local unchanged. For
            // example, at UTC+2 a stored 08:00 UTC reads as 10:00.
            get { return ReadLocalDateTimeTypeAttributeValue(DateConstant); }
        }
        /// <summary>
        /// Current time
        /// /scripting:Time -DateTime
        /// </summary>
        public DateTime Time
        {
            get { return ReadLocalDateTimeTypeAttributeValue(TimeConstant); }
        }
        /// <summary>
        /// Current date and time.
        /// /scripting:DateTime -DateTime
        /// </summary>
        public DateTime DateTime
        {
            // Date, Time and DateTime all read separate attributes, so one screen refresh can see
            // them at slightly different instants.
            get { return ReadLocalDateTimeTypeAttributeValue(DateTimeConstant); }
        }
        /// <summary>
        /// The date string.
        /// /scripting:DateString -String
        /// </summary>
        public string DateString
        {
            // Returned exactly as published; no culture formatting is applied here.
            get { return ReadStringTypeAttributeValue(DateStringConstant); }
        }
        /// <summary>
        /// The time string.
        /// /scripting:TimeString -String
        /// </summary>
        public string TimeString
        {
            get { return ReadStringTypeAttributeValue(TimeStringConstant); }
        } 
    }
}
