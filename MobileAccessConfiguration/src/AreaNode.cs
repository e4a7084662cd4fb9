/*
 * Models one node of a tree of areas: a name and label, screens, process values, an alarm, index
 * entries, access levels and child areas, all serialized through data-contract members. Each
 * collection and the alarm is created on first read. Each one is wired so that item additions, and
 * every item property change except inside index entries, are raised again on the owning node
 * under that member's name. A parent also listens to its children, so a change deep in the tree
 * bubbles up one level at a time. Search indexing and text replacement walk a node in one fixed
 * order and then recurse into the children depth-first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace MobileAccessConfiguration
{
    /// <summary>
    /// Only DataMember members are serialized, so IsExpanded and IsSelected are never saved and
    /// come back false after a load.
    /// </summary>
    [DataContract]
    public class AreaNode : INotifyPropertyChanged
    {
        public AreaNode()
        {
        }
        /// <summary>
        /// Adds a child area named by the given text, and silently ignores a null or empty name.
        /// The new node has no label, so its RuntimeLabel falls back to the name. Adding it fires
        /// the collection change, which hooks the child and raises Children on this node.
        /// </summary>
        public void InsertGroup(string name)
        {
            if ((null != name) && (name.Length > 0))
            {
                var aNode = new AreaNode();
                aNode.Name = name;
                Children.Add(aNode);
            }
        }
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when there are subscribers. Every setter and relay handler
        /// below goes through here, so this is the one point where a notification leaves the node.
        /// </summary>
        private void SetChanged(string prop)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }

        #endregion

        #region properties

        /// <summary>
        /// View state for a tree display; neither flag is a DataMember, so both reset to false on
        /// load.
        /// </summary>
        public bool IsExpanded { get; set; }
        public bool IsSelected { get; set; }

        [DataMember]
        private Test A { get; set; }

        public enum Test
        {
            A,
            B,
            C
        }

        private string _name;
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                SetChanged("Name");
            }
        }

        private string _label;
        [DataMember]
        public string Label
        {
            get { return _label; }
            set
            {
                _label = value;
                SetChanged("Label");
            }
        }

        /// <summary>
        /// Label used in the runtime app
        ///   Can't be empty String
        /// </summary>
        public string RuntimeLabel
        {
            // Falls back to Name when Label is null or empty. Label "" with Name "Pump" yields
            // "Pump", while Label "Tank 1" yields "Tank 1".
            get
            {
                if (_label == null || _label.Length == 0)
                {
                    return _name;
                }
                else
                {
                    return _label;
                }
            }
            // Assignments are discarded, and the value is always recomputed from Label and Name.
            set
            {
            }
        }

        private ObservableCollection<Screen> _screens;
        [DataMember]
        public ObservableCollection<Screen> Screens
        {
            // Created on first read rather than in the constructor, so a node that never received
            // screens still returns an empty collection that is already hooked.
            get
            {
                if (_screens == null)
                {
                    _screens = new ObservableCollection<Screen>();
                    _screens.CollectionChanged += new NotifyCollectionChangedEventHandler(_screens_CollectionChanged);
                }
                return _screens;
            }
            // Hooks the new collection and every screen already in it, so later edits to those
            // screens raise Screens. The value must not be null, since it is dereferenced at once.
            set
            {
                _screens = value;
                _screens.CollectionChanged += new NotifyCollectionChangedEventHandler(_screens_CollectionChanged);
                foreach (var screen in _screens)
                {
                    screen.PropertyChanged += new PropertyChangedEventHandler(_screens_PropertyChanged);
                }
                SetChanged("Screens");
            }
        }
        void _screens_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetChanged("Screens");
        }

        /// <summary>
        /// Only newly added items are hooked, through _screens_PropertyChanged when they implement
        /// INotifyPropertyChanged. Any change to the collection, including a removal or reset,
        /// raises Screens.
        /// </summary>
        void _screens_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (object i in e.NewItems)
                {
                    var npc = i as INotifyPropertyChanged;
                    if (npc != null)
                    {
                        npc.PropertyChanged += new PropertyChangedEventHandler(_screens_PropertyChanged);
                    }
                }
            }
            SetChanged("Screens");
        }

        /// <summary>
        /// Defaults to "Medium"; WidgetPixelSize maps this text to a pixel count.
        /// </summary>
        private string _widgetSize = "Medium";
        [DataMember]
        public string WidgetSize
        {
            get {return _widgetSize;}
            set
            {
                _widgetSize = value;
                SetChanged("WidgetSize");
            }
        }
        [DataMember]
        public int WidgetPixelSize
        {
            // Compares WidgetSize case-insensitively: "small" gives 90, "LARGE" gives 180, and
            // "Medium", null or any other text gives 130. The property is serialized with the
            // computed value, and the empty setter means a value read back has no effect.
            get
            {
                if (string.Compare(WidgetSize, "Small", true) == 0)
                {
                    return 90;
                }
                else if (string.Compare(WidgetSize, "Large", true) == 0)
                {
                    return 180;
                }
                return 130;
            }
            set { }
        }

        private ObservableCollection<ProcessValue> _processValues;
        [DataMember]
        public ObservableCollection<ProcessValue> ProcessValues
        {
            get
            {
                if (_processValues == null)
                {
                    _processValues = new ObservableCollection<ProcessValue>();
                    _processValues.CollectionChanged += new NotifyCollectionChangedEventHandler(_processValues_CollectionChanged);
                }
                return _processValues;
            }
            // Wired the same way as Screens: the collection and its existing items are hooked, and
            // the value must not be null.
            set
            {
                _processValues = value;
                _processValues.CollectionChanged += new NotifyCollectionChangedEventHandler(_processValues_CollectionChanged);
                foreach (var processValue in _processValues)
                {
                    processValue.PropertyChanged += new PropertyChangedEventHandler(_processValues_PropertyChanged);
                }
                SetChanged("ProcessValues");
            }
        }
        void _processValues_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetChanged("ProcessValues");
        }

        /// <summary>
        /// Hooks only the added items, but every kind of change raises ProcessValues.
        /// </summary>
        void _processValues_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (object i in e.NewItems)
                {
                    var npc = i as INotifyPropertyChanged;
                    if (npc != null)
                    {
                        npc.PropertyChanged += new PropertyChangedEventHandler(_processValues_PropertyChanged);
                    }
                }
            }
            SetChanged("ProcessValues");
        }

        private Alarm _alarm;
        [DataMember]
        public Alarm Alarm
        {
            // Never returns null: a default Alarm is created and hooked on first read, and
            // AddSearchParts and ReplaceAll depend on that.
            get
            {
                if (_alarm == null)
                {
                    _alarm = new Alarm();
                    _alarm.PropertyChanged += new PropertyChangedEventHandler(_alarm_PropertyChanged);
                }
                return _alarm;
            }
            // The replacement alarm is hooked so that its edits raise Alarm on this node; a null
            // value is dereferenced and throws.
            set 
            { 
                _alarm = value;
                _alarm.PropertyChanged += new PropertyChangedEventHandler(_alarm_PropertyChanged);
                SetChanged("Alarm");
            }
        }

        void _alarm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetChanged("Alarm");
        }

        private ObservableCollection<AreaNode> _children;
        [DataMember]
        public ObservableCollection<AreaNode> Children
        {
            get
            {
                if (_children == null)
                {
                    _children = new ObservableCollection<AreaNode>();
                    _children.CollectionChanged += new NotifyCollectionChangedEventHandler(_children_CollectionChanged);
                }
                return _children;
            }
            // Hooks the new collection and each existing child. Unlike the other collection
            // setters, it raises no notification of its own.
            set 
            { 
                _children = value;
                _children.CollectionChanged += new NotifyCollectionChangedEventHandler(_children_CollectionChanged);
                foreach (var child in Children)
                {
                    child.PropertyChanged += new PropertyChangedEventHandler(_children_PropertyChanged);
                }
            }
        }

        void _children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (object i in e.NewItems)
                {
                    var npc = i as INotifyPropertyChanged;
                    if (npc != null)
                    {
                        npc.PropertyChanged += new PropertyChangedEventHandler(_children_PropertyChanged);
                    }
                }
            }
            SetChanged("Children");
        }

        /// <summary>
        /// Whatever property a child names, the notification is raised here again as Children, so
        /// edits anywhere in the subtree reach the root.
        /// </summary>
        void _children_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetChanged("Children");
        }

        private ObservableCollection<IndexEntry> _indexEntries;
        [DataMember]
        public ObservableCollection<IndexEntry> IndexEntries
        {
            get
            {
                if (_indexEntries == null)
                {
                    _indexEntries = new ObservableCollection<IndexEntry>();
                    _indexEntries.CollectionChanged += new NotifyCollectionChangedEventHandler(_indexEntries_CollectionChanged);
                }
                return _indexEntries;
            }
            // Hooks only the collection, not its entries, so an edit inside an entry raises
            // nothing. The assignment itself is announced under the name "IndexMap".
            set
            { 
                _indexEntries = value; 
                _indexEntries.CollectionChanged += new NotifyCollectionChangedEventHandler(_indexEntries_CollectionChanged);
                SetChanged("IndexMap");
            }
        }

        void _indexEntries_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SetChanged("IndexEntries");
        }

        private int _accessLevel;
        [DataMember]
        public int AccessLevel
        {
            get { return _accessLevel; }
            set
            {
                _accessLevel = value;
                SetChanged("AccessLevel");
            }
        }

        private int _writeAccessLevel;
        [DataMember]
        public int WriteAccessLevel
        {
            get { return _writeAccessLevel; }
            set
            {
                _writeAccessLevel = value;
                SetChanged("WriteAccessLevel");
            }
        }

        #endregion
        #region internal methods

        /// <summary>
        /// Adds the name and label, then the alarm, then the process values and screens numbered
        /// from 1 in list order (the third screen gets 3), then each child recursively. Reading
        /// these properties creates any missing alarm or collection as a side effect.
        /// </summary>
        internal void AddSearchParts(studio_search.SearchDocument doc)
        {
            doc.AddText(Name, Strings.AreaName);
            doc.AddText(Label, Strings.AreaLabel);
            Alarm.AddSearchParts(doc);
            for (int i = 0; i < ProcessValues.Count; i++ )
            {
                ProcessValues[i].AddSearchParts(doc, i + 1);
            }
            for (int i = 0; i < Screens.Count; i++)
            {
                Screens[i].AddSearchParts(doc, i + 1);
            }
            foreach (var child in Children)
            {
                child.AddSearchParts(doc);
            }
        }

        /// <summary>
        /// Wraps the find and replace texts in a callback that hands each value, its locator and
        /// the shared list to UtilFunctions.CheckReplaceRegister. It then walks the tree with that
        /// callback and returns whatever the list collected.
        /// </summary>
        internal List<KeyValuePair<String, String>> ReplaceAll(String find_text, String replace_text)
        {
            List<KeyValuePair<String, String>> reps = new List<KeyValuePair<String, String>>();
            var replacer = new Func<String, String, StringBuilder, bool>((value, locator, sb) =>
                {
                    return UtilFunctions.CheckReplaceRegister(value, find_text, replace_text, locator, reps, sb);
                });
            ReplaceAll(replacer);
            return reps;
        }

        /// <summary>
        /// Uses the same order and the same numbering from 1 as AddSearchParts. One builder is
        /// shared by both calls on this node, and its text is written back only when the replacer
        /// returns true. Writing goes through the setters, so each replacement raises notifications
        /// up the tree.
        /// </summary>
        internal void ReplaceAll(Func<String, String, StringBuilder, bool> replacer)
        {
            StringBuilder str_res = new StringBuilder();

            if (replacer.Invoke(Name, Strings.AreaName, str_res))
            {
                Name = str_res.ToString();
            }
            if (replacer.Invoke(Label, Strings.AreaLabel, str_res))
            {
                Label = str_res.ToString();
            }
            this.Alarm.ReplaceAll(replacer);
            for (int i = 0; i < ProcessValues.Count; i++)
            {
                ProcessValues[i].ReplaceAll(replacer, i + 1);
            }
            for (int i = 0; i < Screens.Count; i++)
            {
                Screens[i].ReplaceAll(replacer, i + 1);
            }
            foreach (var child in Children)
            {
                child.ReplaceAll(replacer);
            }
        }
        #endregion
    }
}
