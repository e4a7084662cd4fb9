/*
 * Defines two serializable, bindable items: Screen, a name and label, and ProcessValue, a tag with
 * label, color, switches, range and a widget key resolved against GlobalSettings.StandardWidgets.
 * Setters report changes through a SetChanged that compares old and new values. AddSearchParts
 * feeds the fields into a search document under locators built from a format string and the item's
 * index. ReplaceAll passes the same fields to a caller-supplied replacer and writes back what it
 * produces.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Windows.Media;
using System.Runtime.Serialization;

namespace MobileAccessConfiguration
{
    [DataContract]
    public class Screen : System.ComponentModel.INotifyPropertyChanged
    {
        string _name = "";

        [DataMember]
        public string Name
        {
            get { return _name; }
            set 
            {
                object oldValue = _name;
                _name = value;
                SetChanged(_name, oldValue, "Name");
            }
        }

        string _label = "";
        [DataMember]
        public string Label
        {
            get { return _label; }
            set 
            {
                object oldValue = _label;
                _label = value;
                SetChanged(_label, oldValue, "Label");
            }
        }

        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises only for a real change, because strings and boxed values compare with Equals, so
        /// "Pump" to "Pump" raises nothing. A change from null to a value is never reported because
        /// of the early return, while a value to null is reported. Called with two nulls it always
        /// raises, which is how WidgetDefinition's setter forces its events.
        /// </summary>
        private void SetChanged(object newValue, object oldValue, string prop)
        {
            if (oldValue == null && newValue != null)
            {
                return;
            }
            if (PropertyChanged != null)
            {
                if (oldValue == null || !oldValue.Equals(newValue))
                    PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }

        #endregion

        internal void AddSearchParts(studio_search.SearchDocument doc, int index)
        {
            doc.AddText(Name, String.Format(Strings.ScreenName, index));
            doc.AddText(Label, String.Format(Strings.ScreenLabel, index));
        }

        /// <summary>
        /// Only Label is offered for replacement; Name is indexed for search but left untouched. On
        /// a true return the builder holds the new text, which goes back through the setter so
        /// notification fires.
        /// </summary>
        internal void ReplaceAll(Func<string, string, StringBuilder, bool> replacer, int index)
        {
            StringBuilder tmp = new StringBuilder();
            if (replacer(this.Label, String.Format(Strings.ScreenLabel, index), tmp))
            {
                this.Label = tmp.ToString();
            }
        }
    }

    [DataContract]
    public class ProcessValue : System.ComponentModel.INotifyPropertyChanged
    {
        string _tagName = "";
        [DataMember]
        public string TagName
        {
            get { return _tagName; }
            set
            {
                _tagName = value;
                // Raises on every assignment, unlike the other properties, which go through the
                // comparing SetChanged.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("TagName"));
            }
        }

        string _label = "";
        [DataMember]
        public string Label
        {
            get { return _label; }
            set { 
                object oldValue = _label;
                _label = value; 
                SetChanged(_label, oldValue, "Label");
            }
        }

        Color _color = Color.FromRgb(0, 0, 0);
        [DataMember]
        public Color Color
        {
            get { return _color; }
            set { 
                var oldValue = _color;
                _color = value;
                SetChanged(_color, oldValue, "Color");
                // ColorHexCode is raised too because it is derived from the color.
                SetChanged(_color, oldValue, "ColorHexCode");
            }
        }

        [DataMember]
        public String ColorHexCode
        {
            // Returns "#AARRGGBB" including alpha, for example "#FF000000" for the default, unlike
            // the GlobalSettings hex codes.
            get { return _color.ToString(); }
            set { 
                var oldValue = _color;
                // Throws for a string ColorConverter can't parse. The Color setter already raises
                // both names, so a changed color is reported twice for each. Both members are
                // serialized, so whichever a deserializer assigns last decides the color.
                Color = (Color)System.Windows.Media.ColorConverter.ConvertFromString(value);
                SetChanged(_color, oldValue, "ColorHexCode");
                SetChanged(_color, oldValue, "Color");
            }
        }

        bool _write;
        [DataMember]
        public bool EnableWrite
        {
            get { return _write; }
            set { 
                object old = _write;
                _write = value;
                SetChanged(_write, old, "EnableWrite");
            }
        }

        float _min = 0;
        [DataMember]
        public float Min
        {
            get { return _min; }
            set { 
                var old = _min;
                _min = value;
                SetChanged(_min, old, "Min");
            }
        }

        float _max = 100;
        [DataMember]
        public float Max
        {
            get { return _max; }
            set { 
                var old = _max;
                _max = value;
                SetChanged(_max, old, "Max");
            }
        }

        string _widget = "none";

        public WidgetDefinition WidgetDefinition
        {
            get
            {
                // Linear search by key. A key with no standard match falls back to entry 0, the
                // "none" widget.
                for (int i = 0; i < GlobalSettings.StandardWidgets.Count; i++)
                {
                    if (GlobalSettings.StandardWidgets[i].Key == _widget)
                    {
                        return GlobalSettings.StandardWidgets[i];
                    }
                }
                return GlobalSettings.StandardWidgets[0];
            }
            set
            {
                // Goes through Widget, which notifies only if the key changed, then raises both
                // names again unconditionally via null arguments. value must not be null.
                this.Widget = value.Key;
                SetChanged(null, null, "WidgetDefinition");
                SetChanged(null, null, "Widget");
            }
        }
        [DataMember]
        public string Widget
        {
            get { return _widget; }
            set { 
                var old = _widget;
                _widget = value; 
                SetChanged(_widget, old, "Widget");
                SetChanged(_widget, old, "WidgetDefinition");
            }
        }

        bool _trending = true;
        [DataMember]
        public bool EnableTrending
        {
            get { return _trending; }
            set { 
                var old = _trending;
                _trending = value;
                SetChanged(_trending, old, "EnableTrending");
            }
        }

        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void SetChanged(object newValue, object oldValue, string prop)
        {
            if (oldValue == null && newValue != null)
            {
                return;
            }
            if (PropertyChanged != null)
            {
                if (oldValue == null || !oldValue.Equals(newValue))
                    PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }

        #endregion

        internal void AddSearchParts(studio_search.SearchDocument doc, int index)
        {
            // TagName goes in through AddSymbol and Label through AddText, each under a locator
            // built from index.
            doc.AddSymbol(TagName, String.Format(Strings.ProcessValuesTag, index));
            doc.AddText(Label, String.Format(Strings.ProcessValuesLabel, index));
        }

        internal void ReplaceAll(Func<string, string, StringBuilder, bool> replacer, int index)
        {
            // The one builder serves both calls and is read only after a true return, so the
            // replacer must leave the complete new text in it whenever it returns true.
            StringBuilder tmp = new StringBuilder();
            if (replacer(this.TagName, String.Format(Strings.ProcessValuesTag, index), tmp))
            {
                this.TagName = tmp.ToString();
            }
            if (replacer(this.Label, String.Format(Strings.ProcessValuesLabel, index), tmp))
            {
                this.Label = tmp.ToString();
            }
        }
    }
}
