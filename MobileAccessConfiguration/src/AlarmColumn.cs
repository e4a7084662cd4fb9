/*
 * Describes one alarm column as a name plus a display label, both raising PropertyChanged when
 * set. Identity rests on the name alone: equality and hashing ignore case and the label, while
 * ToString shows the label.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace MobileAccessConfiguration
{
    [DataContract]
    public class AlarmColumn : INotifyPropertyChanged
    {
        String _name = "";
        String _label = "";

        /// <summary>
        /// Assigns through the properties, so each set raises PropertyChanged, though no handler
        /// can be attached yet.
        /// </summary>
        public AlarmColumn(String name, String label)
        {
            this.Name = name;
            this.Label = label;
        }
        public AlarmColumn()
        {
        }
        [DataMember]
        public String Name
        {
            get { return _name; }
            set
            {
                _name = value; SetChanged("Name");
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

        #region Presentation

        public override String ToString()
        {
            return Label;
        }
        #endregion
        #region for XAML

        public override bool Equals(object obj)
        {

            if (obj == null)
                return false;

            if (!(obj is AlarmColumn))
                return false;

            AlarmColumn from = obj as AlarmColumn;

            // Compares names ignoring case under the current culture, so "Time" equals "TIME"
            // whatever the labels; two null names also compare equal.
            return (String.Compare(from.Name, Name, true) == 0);

        }

        public override int GetHashCode()
        {
            // Uses the same case-insensitive current-culture comparison as Equals so equal columns
            // hash alike; a null name hashes to 0.
            return Name == null ? 0 : StringComparer.CurrentCultureIgnoreCase.GetHashCode(Name);
        }
        #endregion
        #region Handling change

        public event PropertyChangedEventHandler PropertyChanged;

        void SetChanged(string prop)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }
        #endregion
    }

}
