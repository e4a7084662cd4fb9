/*
 * Holds one alarm filter's settings as data-contract properties that raise PropertyChanged on each
 * set, and tests alarm group numbers against the group filter. CheckGroup parses the GroupFilter
 * text on first use into a cached list of intervals, and the GroupFilter setter drops that cache
 * so the next check parses again. Both text filters also go to a search document for indexing and
 * to a caller's replacer for search-and-replace.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Windows;

namespace MobileAccessConfiguration
{
    [DataContract]
    public class Alarm : INotifyPropertyChanged
    {
        [DataMember]
        public String SelectionFilter
        {
            // A null value reads back as an empty string.
            get { return _selectionFilter == null ? "" : _selectionFilter;  }
            set
            { _selectionFilter = value; if (PropertyChanged != null)  PropertyChanged(this, new PropertyChangedEventArgs("SelectionFilter")); }
        }

        [DataMember]
        public int PriorityFrom
        {
            get { return _priorityFrom; }
            set
            { _priorityFrom = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("PriorityFrom")); }
        }

        [DataMember]
        public int PriorityTo
        {
            get { return _priorityTo; }
            set
            { _priorityTo = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("PriorityTo")); }
        }

        [DataMember]
        public String GroupFilter
        {
            get { return _groupFilter == null ? "" : _groupFilter;  }
            set
            { 
                _groupFilter = value; 
                // Without clearing the parsed intervals, CheckGroup would keep testing against the
                // old filter text.
                _groupFilterArray = null;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("GroupFilter"));
            }
        }

        [DataMember]
        public Boolean OnlyProcessValues
        {
            get { return _onlyProcessValues; }
            set
            { _onlyProcessValues = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("OnlyProcessValues")); }
        }

        String _groupFilter = "";
        Boolean _onlyProcessValues = false;
        int _priorityFrom = 0;
        int _priorityTo = 255;
        String _selectionFilter = "";
        /// <summary>
        /// Parsed group intervals, each a list whose first two items are the inclusive lower and
        /// upper bound; null means not yet parsed.
        /// </summary>
        List<List<uint>> _groupFilterArray = null;

        public bool CheckGroup(uint group)
        {
            // return true if group match the filter which is a list of intervals, separated by ';' character
            // each interval is a range of numbers separated by '-'
            // x - y when y is not specified, it implies x to x

            if (_groupFilter == null) // if the filter is empty, it returns true
                return true;

            // Example: "3; 10-20" gives [3,3] and [10,20], and "5-" or "-5" gives [5,5]. Text that
            // is not a number makes Convert.ToUInt32 throw.
            if (_groupFilterArray == null)
            {
                _groupFilterArray = new List<List<uint>>();

                string[] parts = _groupFilter.Split(';');
                foreach (var part in parts)
                {
                    List<uint> interval = new List<uint>();
                    string[] bounds = part.Split('-');
                    foreach (var bound in bounds)
                    {
                        var trimmed = bound.Trim();
                        if (trimmed.Length > 0)
                            interval.Add(Convert.ToUInt32(trimmed));
                    }

                    // Empty parts, as from a trailing ';', add nothing; bounds past the second are
                    // never read.
                    if (interval.Count == 0)
                        continue;
                    else if (interval.Count == 1)
                        interval.Add(interval[0]);
                    
                    _groupFilterArray.Add(interval);
                }
            }

            // An empty or all-blank filter yields no intervals and accepts every group.
            if (_groupFilterArray.Count == 0)
                return true;

            foreach (var interval in _groupFilterArray)
            {
                // Both ends are inclusive: with [10,20], groups 10 and 20 match and 21 does not.
                if (group >= interval[0] && group <= interval[1])
                    return true;
            }

            return false;
        }

        #region Handling change

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
        #region Metadata search



        internal void AddSearchParts(studio_search.SearchDocument doc)
        {
            doc.AddText(GroupFilter, Strings.AlarmGroupFilter);
            doc.AddText(SelectionFilter, Strings.AlarmSelectionFilter);
        }

        internal void ReplaceAll(Func<String, String, StringBuilder, bool> replacer)
        {
            // When the replacer returns true, the text it left in sb is assigned through the
            // property, which raises PropertyChanged and, for GroupFilter, also clears the parsed
            // intervals.
            StringBuilder sb = new StringBuilder();
            if (replacer(GroupFilter, Strings.AlarmGroupFilter, sb))
                GroupFilter = sb.ToString();
            if (replacer(SelectionFilter, Strings.AlarmSelectionFilter, sb))
                SelectionFilter = sb.ToString();
        }
        #endregion
    }

}
