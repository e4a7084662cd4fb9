/*
 * A WPF window that takes the server, port and credentials typed into the form, creates alarm,
 * tag, expression, trend and data-source watcher objects with them, and shows their results
 * through bound properties. Each watcher event handler stores what it receives in a field and
 * raises PropertyChanged with a property name, so the bindings re-read getters that mostly return
 * copies or arrays. Connect_Click must run before the subscribe and query buttons are used. The
 * tag and expression buttons check for this and show a message instead. A one-second
 * DispatcherTimer writes data-source rows into a text block and then empties them. A translation
 * connection has its own initialize and finalize buttons.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using StudioToolkitWrapper;
using StudioToolkitNet;
using System.Timers;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace StudioToolkitNetSample
{
    public partial class Main : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// IsConnected reports whether this field is non-null. Connect_Click sets it and
        /// Disconnect_Click clears it.
        /// </summary>
        private StudioAlarm _alarmWatcher;
        private StudioTag _tagWatcher;

        public event PropertyChangedEventHandler PropertyChanged;

        public Main()
        {
            InitializeComponent();

            // Button_TrendQuery parses this text back with DateTime.Parse. It treats the duration
            // as seconds, so the default of 2400 asks for 40 minutes starting now.
            TrendStartTime.Text = DateTime.Now.ToString();
            TrendDuration.Text = "2400";
            // The list is created here so that Button_EnqueueQuery can call Clear on it before any
            // query has run.
            DataSourceColumns = new List<string>();

            // A DispatcherTimer raises Tick on the window's dispatcher thread, so the handler can
            // write to txtBlockDataSource directly.
            DispatcherTimer dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
            dispatcherTimer.Start();
        }

        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // DataSourceValues stays null until the first data-source request completes. After
            // each tick clears it, it stays empty until another request completes.
            if (DataSourceValues != null && DataSourceValues.Count > 0)
            {
                // The text is a timestamp line followed by one line per row, with each value
                // followed by a tab. For example, rows [["a","b"]] give "12:00:01\na\tb\t\n".
                txtBlockDataSource.Text = DateTime.Now.ToLongTimeString() + "\n";
                foreach (List<string> line in DataSourceValues)
                {
                    foreach (string value in line)
                    {
                        txtBlockDataSource.Text += value + "\t";
                    }
                    txtBlockDataSource.Text += "\n";
                }
                // This empties the list that _adoWatcher_RequestCompleted stored, so the same rows
                // are not printed again on the next tick.
                DataSourceValues.Clear();
            }
        }

        /// <summary>
        /// This holds every non-null alarm that AlarmChanged receives until ResetBuffer_Click. The
        /// handler, the getter and the reset all lock on this list, so the getter's snapshot never
        /// sees a partial Add or Clear.
        /// </summary>
        private List<AlarmItem> _alarmBuffer = new List<AlarmItem>();
        private void AlarmChanged(object sender, StudioAlarmEventArgs e)
        {
            if(PropertyChanged != null)
                SetPropertyChanged("AlarmList");

            // AlarmList is announced even when e.Alarm is null. Only the buffer skips null alarms.
            if (e.Alarm != null)
            {
                lock (_alarmBuffer)
                {
                    _alarmBuffer.Add(e.Alarm);
                    SetPropertyChanged("AlarmBuffer");
                }
            }
        }

        /// <summary>
        /// Bindings get a new list copied under the lock, never _alarmBuffer itself.
        /// </summary>
        public List<AlarmItem> AlarmBuffer
        {
            get
            {
                List<AlarmItem> copy;
                lock (_alarmBuffer)
                {
                    copy = new List<AlarmItem>();
                    copy.AddRange(_alarmBuffer);
                }

                return copy;
            }
        }

        /// <summary>
        /// This returns the watcher's own dictionary values without copying them. It returns null
        /// before the first connect, after a disconnect, or while the watcher's Alarms is null.
        /// </summary>
        public Dictionary<string, AlarmItem>.ValueCollection AlarmList
        {
            get
            {
                if (_alarmWatcher == null)
                    return null;

                if (_alarmWatcher.Alarms == null)
                    return null;

                return _alarmWatcher.Alarms.Values;
            }
        }

        /// <summary>
        /// Entries are keyed by tag name, so a later change for the same tag replaces the earlier
        /// TagInfo.
        /// </summary>
        private Dictionary<string, TagInfo> _tagsList = new Dictionary<string, TagInfo>();
         private void TagChanged(object sender, StudioTagEventArgs e)
        {
           if (PropertyChanged != null)
                SetPropertyChanged("TagsList");

            _tagsList[e.ChangedTag.TagName] = e.ChangedTag; ;
        }

        public TagInfo[] TagsList
        {
            get
            {
                // Before a connect, or after Disconnect_Click nulls _tagWatcher, the getter
                // returns an empty array even though _tagsList keeps its entries.
                if (_tagWatcher == null)
                    return new TagInfo[0];
                
                return _tagsList.Values.ToArray();
            }
        }

        private Dictionary<object, ExprInfo> _expressionList = new Dictionary<object, ExprInfo>();
        /// <summary>
        /// This maps the expression text to the id returned by Subscribe, so Remove_ClickExpression
        /// can unsubscribe using only the text in the box.
        /// </summary>
        private Dictionary<string, object> _expressionIDList = new Dictionary<string, object>();
        private StudioExpression _expressionWatcher;

        void _expressionWatcher_ExpressionChanged(object sender, StudioExpressionEventArgs e)
        {
            
            // Entries are keyed by the expression's Id, so each notification replaces the previous
            // value for that subscription.
            _expressionList[e.ChangedExpression.Id] = e.ChangedExpression;
            
            if (PropertyChanged != null)
                SetPropertyChanged("ExpressionList");
        }
        public ExprInfo[] ExpressionList
        {
            get
            {
                if (_expressionWatcher == null)
                    return new ExprInfo[0];

                return _expressionList.Values.ToArray();
            }
        }

        /// <summary>
        /// AlarmList is announced together with the status, so the alarm binding re-reads the
        /// watcher's dictionary whenever the connection state changes.
        /// </summary>
        private void ConnectionChanged(object sender, StudioAlarmConnectionStatusArgs e)
        {
            ConnectionStatus = e.StatusMessage;
            SetPropertyChanged("ConnectionStatus");
            SetPropertyChanged("AlarmList");
        }

        /// <summary>
        /// With no subscribers this does nothing, so every caller may use it unconditionally.
        /// </summary>
        private void SetPropertyChanged(string prop)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }

        /// <summary>
        /// This looks only at the alarm watcher, not at the other watchers.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return _alarmWatcher != null;
            }
        }

        public string ConnectionStatus { get; set; }

        private void Connect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string server = Server.Text;
                // Convert.ToInt32 throws on non-numeric or out-of-range text. The catch below then
                // shows the error before any watcher is created.
                int port = Convert.ToInt32(Port.Text);
                string user = User.Text;
                string password = Password.Password;

                _alarmWatcher = new StudioAlarm(server, port, user, password);
                _tagWatcher = new StudioTag(server, port, user, password);
                _expressionWatcher = new StudioExpression(server, port, user, password);

                _expressionWatcher.ExpressionChanged += new StudioExpressionEventHandler(_expressionWatcher_ExpressionChanged);
                
                _tagWatcher.TagChanged += new StudioTagEventHandler(TagChanged);
                // Passing true subscribes and false unsubscribes, as Remove_Click does. The tag
                // "Second" is subscribed as soon as the connection is set up.
                _tagWatcher.Subscribe("Second", true);

                _alarmWatcher.AlarmChanged += new StudioAlarmEventHandler(AlarmChanged);
                _alarmWatcher.ConnectionChanged += new StudioAlarmConnectionStatusEventHandler(ConnectionChanged);

                _trendWatcher = new StudioTrend(server, port, user, password);
                // This adds "Tag1" as a starting trend pen.
                _trendTags.Add("Tag1");

                _trendWatcher.RequestCompleted += new StudioTrendEventHandler(_trendWatcher_RequestCompleted);

                _dataSourceWatcher = new StudioDataSource(server, port, user, password);
                _dataSourceWatcher.RequestCompleted +=new StudioADOEventHandler(_adoWatcher_RequestCompleted);

                // IsConnected is announced here. The "Connecting..." text has no notification of
                // its own, so it shows once ConnectionStatus is next announced, for example by
                // ConnectionChanged.
                SetPropertyChanged("IsConnected");
                ConnectionStatus = "Connecting...";
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error to connect " + ex.Message);
            }
        }


        private void Add_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_tagWatcher == null)
                {
                    MessageBox.Show("You must connect to the server first");
                    return;
                }

                _tagWatcher.Subscribe(TagName.Text, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error to add to subscription list " + ex.Message);
            }
        }

        private void Add_ClickExpression(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_expressionWatcher == null)
                {
                    MessageBox.Show("You must connect to the server first");
                    return;
                }

                object id = null;

                // IsChecked is a bool?, so comparing with true treats both unchecked and
                // indeterminate as Number.
                ExprType type = chkExpressionString.IsChecked == true ? ExprType.String : ExprType.Number;
                id = _expressionWatcher.Subscribe(Expression.Text, type, true);
                // Dictionary.Add throws if the same text was added before. The catch then reports
                // it, but Subscribe on the line above has already run.
                _expressionIDList.Add(Expression.Text, id);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error to add to subscription list " + ex.Message);
            }
        }

        private void Remove_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_tagWatcher == null)
                {
                    MessageBox.Show("You must connect to the server first");
                    return;
                }

                _tagWatcher.Subscribe(TagName.Text, false);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error to remove from subscription list " + ex.Message);
            }
        }

        private void Remove_ClickExpression(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_expressionWatcher == null)
                {
                    MessageBox.Show("You must connect to the server first");
                    return;
                }

                // The stored id is passed as a string with ExprType.String. If the text was never
                // added, the indexer throws KeyNotFoundException, which is shown in the message
                // box.
                _expressionWatcher.Subscribe(_expressionIDList[Expression.Text].ToString(), ExprType.String, false);
                _expressionIDList.Remove(Expression.Text);

            }
            catch (Exception ex)
            {
                MessageBox.Show("Error to remove from subscription list " + ex.Message);
            }
        }

        private void Disconnect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // This expects Connect_Click to have run first. Otherwise Dispose on a null field
                // throws, and the catch below shows the error.
                _alarmWatcher.Dispose();
                _alarmWatcher = null;

                _tagWatcher.Dispose();
                _tagWatcher = null;

                ConnectionStatus = "";
                SetPropertyChanged("ConnectionStatus");
                SetPropertyChanged("IsConnected");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error to disconnect " + ex.Message);
            }
        }

        private void ResetBuffer_Click(object sender, RoutedEventArgs e)
        {
            lock (_alarmBuffer)
            {
                _alarmBuffer.Clear();
                SetPropertyChanged("AlarmBuffer");
            }
        }

        private void Ack_Alarm(object sender, MouseButtonEventArgs e)
        {
            // This walks up the visual tree from the clicked element and stops at the first
            // ListViewItem or at AlarmControl. A click outside any row therefore acknowledges
            // nothing.
            DependencyObject current = (DependencyObject)e.OriginalSource;
            while (current != null && current != AlarmControl)
            {
                // The type is compared exactly, so a class derived from ListViewItem would not
                // match.
                if (current.GetType() == typeof(ListViewItem))
                {
                    // Without a connection the loop ends and no acknowledgement is sent.
                    if (_alarmWatcher == null)
                        break;

                    AlarmItem alarm = ((ListViewItem)current).Content as AlarmItem;
                    _alarmWatcher.Ack(alarm);
                    return;
                }

                current = VisualTreeHelper.GetParent(current);
            }
        }


        StudioTrend _trendWatcher;
        List<TrendSample> _trendSamples;
        /// <summary>
        /// This collection is exposed as TrendTagList, and Button_TrendQuery sends its current
        /// contents as the pens.
        /// </summary>
        ObservableCollection<string> _trendTags = new ObservableCollection<string>();

        public string TrendSelectedPen { get; set; }
        /// <summary>
        /// Only the samples of the pen selected at completion time are kept, none when no pen is
        /// selected; the request returns samples keyed by pen name.
        /// </summary>
        void _trendWatcher_RequestCompleted(object sender, StudioTrendEventArgs e)
        {

            _trendSamples = TrendSelectedPen == null ? null : e.Request.Samples[TrendSelectedPen];

            if (PropertyChanged != null)
                SetPropertyChanged("TrendSamples");
        }

        public ObservableCollection<string> TrendTagList
        {
            get
            {
                return _trendTags;
            }
        }

        public List<TrendSample> TrendSamples
        {
            get
            {
                return _trendSamples;
            }
        }

        private void Button_AddTrendPen(object sender, RoutedEventArgs e)
        {
            _trendTags.Add(TrendAddTagName.Text);
        }

        private void Button_ClearTrendPen(object sender, RoutedEventArgs e)
        {
            _trendTags.Clear();
        }

        private void Button_TrendQuery(object sender, RoutedEventArgs e)
        {
            // DateTime.Parse uses the current culture, the same one the constructor's
            // DateTime.Now.ToString() used, so the default text parses back. An unparsable start
            // or duration throws here, because this handler has no catch.
            DateTime startTime = DateTime.Parse(TrendStartTime.Text);
            // For example, start 10:00:00 with duration "2400" gives end 10:40:00.
            DateTime endTime = startTime + new TimeSpan(0, 0, Convert.ToInt32(TrendDuration.Text));
            _trendWatcher.PerformRequest(TrendTagList.ToArray(), startTime, endTime, 1024, 1000, 10000);
        }

        StudioToolkit _translationConnection;

        private void InitializeTranslation_Click(object sender, RoutedEventArgs e)
        {
            if (_translationConnection == null)
            {
                _translationConnection = new StudioToolkit();
                // Only a return value of 0 counts as success. Any other value drops the connection
                // object, so IsTranslationInitialized stays false.
                if (_translationConnection.Connect() != 0)
                {
                    MessageBox.Show("Error to connect");
                    _translationConnection = null;
                }

                // This is announced whether or not the connect succeeded, so bound controls
                // reflect either result.
                SetPropertyChanged("IsTranslationInitialized");
            }
        }

        private void FinalizeTranslation_Click(object sender, RoutedEventArgs e)
        {
            // This assumes InitializeTranslation_Click has set up a connection.
            _translationConnection.Disconnect();
            _translationConnection = null;

            SetPropertyChanged("IsTranslationInitialized");
        }

        public bool IsTranslationInitialized
        {
            get
            {
                return _translationConnection != null;
            }
        }

        private void Translate_Click(object sender, RoutedEventArgs e)
        {
            ComboBoxItem language = TranslationLanguage.SelectedItem as ComboBoxItem;
            // The capacity is set to 2048, the same size passed to UN.TranslateEx as the limit.
            // The selected item's Tag is converted to the language number.
            StringBuilder target = new StringBuilder();
            target.EnsureCapacity(2048);
            UN.TranslateEx(Convert.ToUInt32(language.Tag), TranslationSourceText.Text, target, 2048);
            TranslationTargetText.Text = target.ToString();
        }

        StudioDataSource _dataSourceWatcher;

        public List<string> DataSourceColumns { get; set; }
        public List<List<string>> DataSourceValues { get; set; }
        void _adoWatcher_RequestCompleted(object sender, StudioDataSourceEventArgs e)
        {
            // This replaces the reference with the request's rows. The next timer tick prints them
            // and clears them.
            DataSourceValues = e.Request.Lines;
            
            if (PropertyChanged != null)
                SetPropertyChanged("DataSourceValues");
        }

        private void Button_EnqueueQuery(object sender, RoutedEventArgs e)
        {
            // The column names are rebuilt from the list box on every query, so removing items
            // from the box takes effect on the next query.
            DataSourceColumns.Clear();
            foreach (object column in DataSourceColumnList.Items)
            {
                DataSourceColumns.Add(column.ToString());
            }

            _dataSourceWatcher.PerformRequest("1", 2, DataSourceSource.Text, DataSourceColumns.ToArray(), 100, 1000);
        }

        private void Button_ClearADOData(object sender, RoutedEventArgs e)
        {
        }

        private void Button_ADOAddQuery(object sender, RoutedEventArgs e)
        {
            // Any text is added, including duplicates and empty strings, and is sent as a column
            // name on the next query.
            DataSourceColumnList.Items.Add(DataSourceColumn.Text);
        }

        private void Button_ADOClearCoulumns(object sender, RoutedEventArgs e)
        {
            DataSourceColumnList.Items.Clear();
        }
    }


}
