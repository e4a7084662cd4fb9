using System.ComponentModel;

namespace ElleLix.Historian.CloudConfigurator.ViewModels
{
    /// <summary>
    /// This class is used to implement the INotifyPropertyChanged interface
    /// </summary>
    public abstract class BaseViewModel : INotifyPropertyChanged 
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This method is to notify a change in a property
        /// </summary>
        /// <param name="propertyName">Property changed</param>
        public void NotifyPropertyChange(string propertyName)
        {
            // This raises PropertyChanged on the calling thread and does nothing when there are no
            // subscribers. The name must match the property exactly for bindings to update.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
