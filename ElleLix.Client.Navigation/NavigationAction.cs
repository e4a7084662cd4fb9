using System.ComponentModel;
using System.IO;
using System.Xml.Linq;
using ElleLix.Client.CommonCore;
using ElleLix.Client.CommonTypes;

namespace ElleLix.Client.Navigation.Action
{
    /// <summary>
    /// What a navigation item does when it is navigated to, such as showing a content in a pane of a screen.
    /// </summary>
    public abstract class NavigationAction : Disposable, INavigationActionContext, INotifyPropertyChanged
    {
        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the assembly-qualified name of the action's type, by which a saved action is created again.
        /// </summary>
        public abstract string ActionType { get; }

        /// <summary>
        /// Gets or sets what the action works on, such as the name of the content to show.
        /// </summary>
        public abstract string Value { get; set; }

        /// <summary>
        /// Gets or sets whether the action was added by the user rather than made for the item.
        /// </summary>
        public bool IsCustomAction { get; set; }

        /// <summary>
        /// Gets or sets the name of the pane the action works on.
        /// </summary>
        public string PaneName { get; set; }

        /// <summary>
        /// Gets or sets the name of the screen that holds the pane.
        /// </summary>
        public string ScreenName { get; set; }

        /// <summary>
        /// Gets or sets the navigation item that holds the action.
        /// </summary>
        public object ParentItem { get; set; }

        public abstract bool CanExecute();

        /// <summary>
        /// Runs the action; throws <see cref="NavigationActionException"/> when it fails.
        /// </summary>
        public abstract void Execute(ActionParameters parameters);

        public abstract NavigationAction Clone();

        public abstract void Load(BinaryReader reader, int version);

        public abstract void Load(BinaryReader reader, int version, IVisualElementReferenceList references);

        public abstract void Load(XElement navigationAction, int version);

        public abstract void LoadReferences(IVisualElementReferenceList references);

        public abstract void Save(BinaryWriter writer);

        public abstract void Save(BinaryWriter writer, IVisualElementReferenceList references);

        public abstract void Save(XElement navigationAction);

        protected virtual void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
