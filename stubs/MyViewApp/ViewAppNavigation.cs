// Stand-in for the view application runtime's navigation: the asset the application shows, changed by setting it.
using System.ComponentModel;

namespace ElleLix.Client.RuntimeData.Contracts
{
    public class ViewAppNavigation : INotifyPropertyChanged
    {
        private string currentAsset;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The current asset; a new value navigates there and raises PropertyChanged.
        /// </summary>
        public string CurrentAsset
        {
            get
            {
                return this.currentAsset;
            }
            set
            {
                if (this.currentAsset != value)
                {
                    this.currentAsset = value;
                    this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.CurrentAsset)));
                }
            }
        }
    }
}
