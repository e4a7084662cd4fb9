/*
 * Pairs a label with an integer index as a serializable data contract; each setter raises
 * PropertyChanged so bound views update.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace MobileAccessConfiguration
{
    [DataContract]
    public class IndexEntry : System.ComponentModel.INotifyPropertyChanged
    {
        string _label;
        [DataMember]
        public string Label
        {
            get { return _label; }
            set { _label = value; SetChanged("Label"); }
        }

        int _index;
        [DataMember]
        public int Index
        {
            get { return _index; }
            set { _index = value; SetChanged("Index"); }
        }

        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises on every assignment, even an unchanged one, and does nothing without subscribers.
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
