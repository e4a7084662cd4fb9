/*
 * Holds application-wide settings as data members with change notification: colors, update rates,
 * logging switches, cache and viewport options, virtual-keyboard options, custom widgets and the
 * chosen alarm columns. Most setters raise PropertyChanged through SetChanged so bound views
 * refresh. A static constructor fills two shared catalogs, the standard widgets and the full
 * alarm-column list. Every new instance then copies the three default alarm columns into its own
 * AlarmColumns. AlarmAvailableColumns is derived from the full list minus the chosen columns, so
 * any change to AlarmColumns notifies both names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace MobileAccessConfiguration
{
    public class GlobalSettings : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Runs after the static constructor, so the defaults are already filled. AlarmColumns is
        /// read through its getter, which creates the collection and attaches its handler, so each
        /// default is added as an ordinary CollectionChanged event. The same default AlarmColumn
        /// objects end up in every instance's collection.
        /// </summary>
        public GlobalSettings()
        {
            foreach(var ac in _defaultAlarmColumns)
            {
                AlarmColumns.Add(ac);
            }
        }

        /// <summary>
        /// Static catalog of all 17 alarm columns in display order, filled once and shared by every
        /// instance; AlarmAvailableColumns filters it.
        /// </summary>
        static ObservableCollection<AlarmColumn> _allAlarmColumns = new ObservableCollection<AlarmColumn>();
        /// <summary>
        /// The three columns a new instance starts with. These are separate objects from the
        /// matching entries in _allAlarmColumns.
        /// </summary>
        static ObservableCollection<AlarmColumn> _defaultAlarmColumns = new ObservableCollection<AlarmColumn>();

        /// <summary>
        /// Shared catalog of built-in widgets. Entry 0, "none", is what
        /// ProcessValue.WidgetDefinition returns for an unknown key, so it has to stay first.
        /// </summary>
        static List<WidgetDefinition> _standardWidgets = new List<WidgetDefinition>();
        /// <summary>
        /// Runs once before the type is first used. The static field initializers above run before
        /// this body, so the lists already exist when they are filled.
        /// </summary>
        static GlobalSettings()
        {
            _standardWidgets.Add( new WidgetDefinition("none", "None"));
            _standardWidgets.Add(new WidgetDefinition("gauge_1", "Circular Gauge"));
            _standardWidgets.Add(new WidgetDefinition("gauge_2", "Semi-Circular Gauge"));
            _standardWidgets.Add(new WidgetDefinition("gauge_3", "Horizontal Gauge"));
            _standardWidgets.Add(new WidgetDefinition("switch_1", "Switch"));
            _standardWidgets.Add(new WidgetDefinition("text_1", "Text Box"));


            _allAlarmColumns.Add(new AlarmColumn("ackReq", "Ack Required"));
            _allAlarmColumns.Add(new AlarmColumn("ackTime", "Ack Time"));
            _allAlarmColumns.Add(new AlarmColumn("startTime", "Activation Time"));
            _allAlarmColumns.Add(new AlarmColumn("comment", "Comment"));
            _allAlarmColumns.Add(new AlarmColumn("eventTime", "Event Time"));
            _allAlarmColumns.Add(new AlarmColumn("group", "Group"));
            _allAlarmColumns.Add(new AlarmColumn("message", "Message"));
            _allAlarmColumns.Add(new AlarmColumn("stopTime", "Norm Time"));          
            _allAlarmColumns.Add(new AlarmColumn("previousValue", "Previous"));
            _allAlarmColumns.Add(new AlarmColumn("priority", "Priority"));
            _allAlarmColumns.Add(new AlarmColumn("selection", "Selection"));
            _allAlarmColumns.Add(new AlarmColumn("state", "State"));
            _allAlarmColumns.Add(new AlarmColumn("station", "Station"));
            _allAlarmColumns.Add(new AlarmColumn("tagName", "Tag Name"));
            _allAlarmColumns.Add(new AlarmColumn("type", "Type"));
            _allAlarmColumns.Add(new AlarmColumn("user", "User"));
            _allAlarmColumns.Add(new AlarmColumn("value", "Value"));
            //Alarm Columns defaults
            _defaultAlarmColumns.Add(new AlarmColumn("startTime", "Activation Time"));
            _defaultAlarmColumns.Add(new AlarmColumn("tagName", "Tag Name"));
            _defaultAlarmColumns.Add(new AlarmColumn("message", "Message"));
        }

        /// <summary>
        /// Invoked just before each serialization, so the written Version counts saves: an instance
        /// at 0 is written as 1, and saving it again writes 2. The increment stays on the object
        /// after the write.
        /// </summary>
        [OnSerializing]
        internal void Serializing(StreamingContext context)
        {
            _version++;
        }

        int _version;

        /// <summary>
        /// Unlike most properties here, the setter raises no PropertyChanged.
        /// </summary>
        [DataMember]
        public int Version
        {
            get { return _version; }
            set { _version = value; }
        }

        bool _enable;
        [DataMember]
        public bool Enable
        {
            get { return _enable; }
            set { _enable = value; SetChanged("Enable"); }
        }

        bool _useGroupColor;
        [DataMember]
        public bool UseGroupColor
        {
            get { return _useGroupColor; }
            set { _useGroupColor = value; }
        }

        int _trendDuration = 60; // 1 min
        [DataMember]
        public int TrendDuration
        {
            get { return _trendDuration; }
            set { _trendDuration = value; SetChanged("TrendDuration"); }
        }

        /// <summary>
        /// FromRgb gives a fully opaque color (alpha 255); the default is pure red.
        /// </summary>
        Color _activeColor = Color.FromRgb(0xff, 0x00, 0x00);
        [DataMember]
        public Color ActiveColor
        {
            get { return _activeColor; }
            set { _activeColor = value; SetChanged("ActiveColor"); }
        }

        /// <summary>
        /// Returns "#RRGGBB" without alpha, because ToHTMLHex strips the alpha pair from
        /// Color.ToString(). For example, the default red prints as "#FFFF0000", which becomes
        /// "#FF0000". Assignments are discarded, and a change to ActiveColor notifies only
        /// "ActiveColor", not this name.
        /// </summary>
        public String ActiveColorHexCode
        {
            get
            {
                return UtilFunctions.ToHTMLHex(_activeColor);
            }
            set
            {
            }
        }

        Color _ackedColor = Color.FromRgb(0x00, 0x80, 0x44);
        [DataMember]
        public Color AckedColor
        {
            get { return _ackedColor; }
            set { _ackedColor = value; SetChanged("AckedColor"); }
        }

        /// <summary>
        /// Same conversion as ActiveColorHexCode; the default green 0x00,0x80,0x44 gives "#008044".
        /// The setter discards its value.
        /// </summary>
        public String AckedColorHexCode
        {
            get
            {
                return UtilFunctions.ToHTMLHex(_ackedColor);
            }
            set
            {
            }
        }


        Color _normColor = Color.FromRgb(0x00, 0x00, 0xff);
        [DataMember]
        public Color NormColor
        {
            get { return _normColor; }
            set { _normColor = value; SetChanged("NormColor"); }
        }

        /// <summary>
        /// The default blue gives "#0000FF"; assignments are discarded.
        /// </summary>
        public String NormColorHexCode
        {
            get
            {
                return UtilFunctions.ToHTMLHex(_normColor);
            }
            set
            {
            }
        }

        Color _bgColor = Color.FromRgb(0xff, 0xff, 0xff);
        [DataMember]
        public Color BgColor
        {
            get { return _bgColor; }
            set { _bgColor = value; SetChanged("BgColor"); }
        }

        int _alarmUpdateRate = 1000;   // 1s
        [DataMember]
        public int AlarmUpdateRate
        {
            get { return _alarmUpdateRate; }
            set { _alarmUpdateRate = value; SetChanged("AlarmUpdateRate"); }
        }


        /// <summary>
        /// Stored as given; no range is enforced here.
        /// </summary>
        int _logLevel = 1;
        [DataMember]
        public int LogLevel
        {
            get { return _logLevel; }
            set { 
	                _logLevel = value;
	                SetChanged("LogLevel"); 
	            }
        }

        bool _logError = true;
        [DataMember]
        public bool LogError
        {
            get { return _logError; }
            set { _logError = value; SetChanged("LogError"); }
        }

        bool _logWarning;
        [DataMember]
        public bool LogWarning
        {
            get { return _logWarning; }
            set { _logWarning = value; SetChanged("LogWarning"); }
        }
        bool _logInformation;
        [DataMember]
        public bool LogInformation
        {
            get { return _logInformation; }
            set { _logInformation = value; SetChanged("LogInformation"); }
        }
        bool _logTrace;
        [DataMember]
        public bool LogTrace
        {
            get { return _logTrace; }
            set { _logTrace = value; SetChanged("LogTrace"); }
        }
        bool _logRuntimeCommunication = true;
        [DataMember]
        public bool LogRuntimeCommunication
        {
            get { return _logRuntimeCommunication; }
            set { _logRuntimeCommunication = value; SetChanged("LogRuntimeCommunication"); }
        }
        bool _logScreen = true;
        [DataMember]
        public bool LogScreen
        {
            get { return _logScreen; }
            set { _logScreen = value; SetChanged("LogScreen"); }
        }
        bool _logWebServices = true;
        [DataMember]
        public bool LogWebServices
        {
            get { return _logWebServices; }
            set { _logWebServices = value; SetChanged("LogWebServices"); }
        }

        int _sessionExpiration = 300; // 5 minutes
        [DataMember]
        public int SessionExpiration
        {
            get { return _sessionExpiration; }
            set { _sessionExpiration = value; SetChanged("SessionExpiration"); }
        }


        bool _enableCGI;
        [DataMember]
        public bool EnableCGI
        {
            get { return _enableCGI; }
            set { _enableCGI = value; SetChanged("EnableCGI"); }
        }

        bool _enableScreenCache = true;
        [DataMember]
        public bool EnableScreenCache
        {
            get { return _enableScreenCache; }
            set { _enableScreenCache = value; SetChanged("EnableScreenCache"); }
        }

        int _screenCacheSize = 32;
        [DataMember]
        public int ScreenCacheSize
        {
            get { return _screenCacheSize; }
            set { _screenCacheSize = value; SetChanged("ScreenCacheSize"); }
        }

        /// <summary>
        /// The default of 1 matches the default EnableViewPortAlign of true, so a fresh instance
        /// starts consistent.
        /// </summary>
        int _zoomMode = 1;
        [DataMember]
        public int ZoomMode
        {
            get { return _zoomMode; }
            set { _zoomMode = value; 
                                // Mode 1 turns viewport alignment on and any other value turns it
                                // off. This overwrites any EnableViewPortAlign assigned earlier,
                                // including one assigned by a deserializer. The
                                // EnableViewPortAlign notification fires before the ZoomMode one.
                                if (_zoomMode == 1)
                                {
                                    EnableViewPortAlign = true;
                                }
                                else
                                {
                                    EnableViewPortAlign = false;
                                }
                SetChanged("ZoomMode"); }
        }

        int _viewPortAlign = 3;
        [DataMember]
        public int ViewPortAlignMode
        {
            get { return _viewPortAlign; }
            set { _viewPortAlign = value; SetChanged("ViewPortAlignMode"); }
        }

        bool _enableViewPortAlign = true;
        [DataMember]
        public bool EnableViewPortAlign
        {
            get { return _enableViewPortAlign; }
            set { _enableViewPortAlign = value; SetChanged("EnableViewPortAlign"); }
        }

        int _trendUpdateRate = 1000; // 1s
        [DataMember]
        public int TrendUpdateRate
        {
            get { return _trendUpdateRate; }
            set { _trendUpdateRate = value; SetChanged("TrendUpdateRate"); }
        }

        int _processValuesUpdateRate = 1000; // 1s
        [DataMember]
        public int ProcessValuesUpdateRate
        {
            get { return _processValuesUpdateRate; }
            set { _processValuesUpdateRate = value; SetChanged("ProcessValuesUpdateRate"); }
        }

        int _processValuesUpdateRateAfterCommand = 100; // ms
        [DataMember]
        public int ProcessValuesUpdateRateAfterCommand
        {
            get { return _processValuesUpdateRateAfterCommand; }
            set { _processValuesUpdateRateAfterCommand = value; SetChanged("ProcessValuesUpdateRateAfterCommand"); }
        }

        int _processValuesUpdateAfterCommandCount = 5;
        [DataMember]
        public int ProcessValuesUpdateAfterCommandCount
        {
            get { return _processValuesUpdateAfterCommandCount; }
            set { _processValuesUpdateAfterCommandCount = value; SetChanged("ProcessValuesUpdateAfterCommandCount"); }
        }

        int _firstEventsTimeout = 100;
        [DataMember]
        public int FirstEventsTimeout
        {
            get { return _firstEventsTimeout; }
            set { _firstEventsTimeout = value; SetChanged("FirstEventsTimeout"); }
        }

        int _showStandbyStart = 500; // in ms
        [DataMember]
        public int ShowStandbyStart
        {
            get { return _showStandbyStart; }
            set { _showStandbyStart = value; SetChanged("ShowStandbyStart"); }
        }

        int _showStandbyTimeout = 10000; // in ms
        [DataMember]
        public int ShowStandbyTimeout
        {
            get { return _showStandbyTimeout; }
            set { _showStandbyTimeout = value; SetChanged("ShowStandbyTimeout"); }
        }

        bool _syncDestroyView;
        [DataMember]
        public bool SyncDestroyView
        {
            get { return _syncDestroyView; }
            set { _syncDestroyView = value; SetChanged("SyncDestroyView"); }
        }

        /// <summary>
        /// Created on first read so callers never get null. Both the getter and the setter attach
        /// _customWidgets_CollectionChanged.
        /// </summary>
        ObservableCollection<WidgetDefinition> _customWidgets;
        [DataMember]
        public ObservableCollection<WidgetDefinition> CustomWidgets
        {
            get { 
                if( _customWidgets == null)
                {
                    _customWidgets = new ObservableCollection<WidgetDefinition>();
                    _customWidgets.CollectionChanged += _customWidgets_CollectionChanged;
                }
                return _customWidgets; 
            }
            set { 
                // The value must not be null, since the handler is attached to it. Items already
                // in the assigned collection get no PropertyChanged subscription; only items added
                // later through CollectionChanged do.
                _customWidgets = value;
                _customWidgets.CollectionChanged += _customWidgets_CollectionChanged;
                SetChanged("CustomWidgets"); 
            }
        }

        /// <summary>
        /// Subscribes to each added item that implements INotifyPropertyChanged so edits inside a
        /// widget are reported too. It then raises CustomWidgets for every kind of change,
        /// including removes and resets, where NewItems is null.
        /// </summary>
        private void _customWidgets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    var newitem = item as INotifyPropertyChanged;
                    if (newitem != null)
                    {
                        newitem.PropertyChanged += _customWidgets_PropertyChanged;
                    }
                }
            }
            SetChanged("CustomWidgets"); 
        }

        /// <summary>
        /// A property change on any hooked widget is reported as a change of CustomWidgets, so a
        /// listener watching that one name sees nested edits.
        /// </summary>
        private void _customWidgets_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetChanged("CustomWidgets"); 
        }

        /// <summary>
        /// Returns the shared list itself, so a change to it affects every instance and every
        /// ProcessValue lookup.
        /// </summary>
        static public List<WidgetDefinition> StandardWidgets
        {
            get { return _standardWidgets; }
        }

        private ObservableCollection<AlarmColumn> _alarmColumns;
        /// <summary>
        /// Ignores its arguments, so the AlarmColumns setter can call it with nulls. Both names are
        /// raised because AlarmAvailableColumns is computed from AlarmColumns.
        /// </summary>
        void _alarmColumns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SetChanged("AlarmColumns");
            SetChanged("AlarmAvailableColumns");
        }

        [DataMember]
        public ObservableCollection<AlarmColumn> AlarmColumns
        {
            get
            {
                if (_alarmColumns == null)
                {
                    _alarmColumns = new ObservableCollection<AlarmColumn>();
                    _alarmColumns.CollectionChanged += this._alarmColumns_CollectionChanged;
                }
                return _alarmColumns;
            }
            set
            {
                // Replacing the collection is not itself a CollectionChanged event, so the handler
                // is called directly to notify both properties once. A null value throws when the
                // handler is attached.
                _alarmColumns = value;
                _alarmColumns.CollectionChanged += this._alarmColumns_CollectionChanged;
                this._alarmColumns_CollectionChanged(null, null);
            }
        }

        [DataMember]
        public bool VKEnable
        {
            get { return _vkEnable; }
            set { _vkEnable = value; SetChanged("VKEnable"); }
        }
        private bool _vkEnable = true;

        [DataMember]
        public int VKDefaultType
        {
            get { return _vkDefaultType; }
            set { _vkDefaultType = value; SetChanged("VKDefaultType"); }
        }
        private int _vkDefaultType = 1;

        [DataMember]
        public bool VKShowHint
        {
            get { return _vkShowHint; }
            set { _vkShowHint = value; SetChanged("VKShowHint"); }
        }
        private bool _vkShowHint = true;

        [DataMember]
        public string VKHint
        {
            get { return _vkHint; }
            set { _vkHint = value; SetChanged("VKHint"); }
        }
        private string _vkHint = "";

        [DataMember]
        public bool VKEnableMinMaxFields
        {
            get { return _vkEnableMinMaxFields; }
            set { _vkEnableMinMaxFields = value; SetChanged("VKEnableMinMaxFields"); }
        }
        private bool _vkEnableMinMaxFields = true;

        [DataMember]
        public bool VKEnableMultiLine
        {
            get { return _vkEnableMultiLine; }
            set { _vkEnableMultiLine = value; SetChanged("VKEnableMultiLine"); }
        }
        private bool _vkEnableMultiLine = true;

        [DataMember]
        public string VKCustomPath
        {
            get { return _vkCustomPath; }
            set { _vkCustomPath = value; SetChanged("VKCustomPath"); }
        }
        private string _vkCustomPath = "";

        /// <summary>
        /// Rebuilt on every read from _allAlarmColumns in catalog order, skipping each column that
        /// AlarmColumns contains. The result is a fresh snapshot, so adding to it changes nothing.
        /// Contains uses AlarmColumn's equality, and the defaults are separate objects. With the
        /// three defaults, 14 of 17 columns come back if that equality compares contents, and all
        /// 17 if it compares references.
        /// </summary>
        public ObservableCollection<AlarmColumn> AlarmAvailableColumns
        {
            get
            {
                ObservableCollection<AlarmColumn> ret = new ObservableCollection<AlarmColumn>();
                foreach (var ac in _allAlarmColumns)
                {
                    if (!this.AlarmColumns.Contains(ac))
                    {
                        ret.Add(ac);
                    }
                }
                return ret;
            }
        }

        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises on every setter call without comparing old and new values, so assigning an
        /// unchanged value still notifies. Does nothing when there are no subscribers.
        /// </summary>
        private void SetChanged(string prop)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }

        #endregion
    }
}
