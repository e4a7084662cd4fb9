using System.ComponentModel;

namespace ElleLix.Client.Navigation
{
    /// <summary>
    /// A tree of navigation items under one top item, and the item navigated to last. A change of the
    /// current item is announced through <see cref="PropertyChanged"/>.
    /// </summary>
    public abstract class NavigationModel : INotifyPropertyChanged
    {
        private NavigationItem currentItem;

        protected NavigationModel(string name, NavigationItem rootItem)
        {
            this.Name = name;
            this.RootItem = rootItem;
        }

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the name of the model.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the top item of the model.
        /// </summary>
        public NavigationItem RootItem { get; }

        /// <summary>
        /// Gets or sets the item navigated to last; null before the first navigation.
        /// </summary>
        public NavigationItem CurrentItem
        {
            get
            {
                return this.currentItem;
            }

            protected set
            {
                if (this.currentItem != value)
                {
                    this.currentItem = value;
                    this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.CurrentItem)));
                }
            }
        }
    }
}
