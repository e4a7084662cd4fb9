// Stand-in for Telerik.Windows.Controls.ViewModelBase (Telerik UI for WPF): a base class that raises PropertyChanged.
namespace Telerik.Windows.Controls
{
    using System.ComponentModel;

    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
