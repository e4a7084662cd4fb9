/*
 * Describes a widget by key and display label, raising PropertyChanged whenever either property is
 * set.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace MobileAccessConfiguration
{
    [DataContract]
    public class WidgetDefinition : INotifyPropertyChanged
    {
        String _key;
        String _label;

        [DataMember]
        public String Key
        {
            get { return _key; }
            set
            {
                _key = value; SetChanged("Key");
            }
        }
        [DataMember]
        public String Label
        {
            get { return _label; }
            set
            {
                _label = value;
                SetChanged("Label");
            }
        }

        /// <summary>
        /// Writes the fields directly, so unlike the single-key constructor it raises no
        /// PropertyChanged; either way no handler can be attached during construction.
        /// </summary>
        public WidgetDefinition(string key, String label)
        {
            _key = key;
            _label = label;
        }

        /// <summary>
        /// Label stays null until set.
        /// </summary>
        public WidgetDefinition(string key)
        {
            this.Key = key;
        }

        public WidgetDefinition()
        {
        }

        #region Handling change

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name passed in must match the property name for bound views to pick up the change.
        /// </summary>
        void SetChanged(string prop)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }
        #endregion
    }
}
