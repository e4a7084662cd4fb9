using ElleLix.Client.CommonShared.LoggingInternal;
using ElleLix.Client.CommonTypes;
using ElleLix.Client.CommonUtil;
using ElleLix.Client.Hierarchy;
using ElleLix.Client.Navigation.Action;
using ElleLix.Client.Navigation.Internal.Helper;
using ElleLix.Client.RuntimeData.Contracts;
using ElleLix.Diagnostics;
using ElleLix.Visualization.Client.Application;
using ElleLix.Visualization.Client.Application.View;
using ElleLix.Visualization.Client.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace ElleLix.Client.Navigation.Internal
{
    #region NavigationItemInternal

    /// <summary>
    /// Represent navigation item which has internal implementation details
    /// </summary>
    [Serializable]
    public class NavigationItemInternal : NavigationItem, INotifyPropertyChanged, IDisposable
    {
        #region Private members
        internal const int NavItemDefaultAccessLevel = -1;

        private const string BackwardSlash = "\\";
        private const int DefaultUserAccessLevel = 0;
        internal string ItemPath;
        [NonSerialized]
        internal NavigationItemsCore NavItemsCore;
        [NonSerialized]
        private App app;
        private AutoFillPanesMode autoFillPanesMode = AutoFillPanesMode.UpAndDown;
        #endregion

        #region Protected members
        protected App App { get { return this.app; } }
        #endregion

        #region Events
        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <inheritdoc />
        public event NotifyCollectionChangedEventHandler CollectionChangedEvent;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the NavigationItemInternal
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Changing property to Method and code analysis could detect")]
        [ImportingConstructor]
        public NavigationItemInternal()
        {
            this.NavItemsCore = NavigationFactoryHelper.CreateNavigationCoreItem(this);
            // App.Application is read once here. If it is null, the item behaves as in design
            // mode: children are not filtered and ContentItems is empty.
            this.app = App.Application;
            // -1 together with "Not Configured" leaves the item open to every user; see
            // HasAccessLevel and HasRole.
            this.AccessLevel = NavItemDefaultAccessLevel;     // bydefault item access is open in platform and app designers but controlled depending on logged-in user in viewapp
            this.LoggedInUserRoles = "Not Configured"; //bydefault item roles membership is open in platform and app designers but controlled depending on logged-in user in viewapp
        }

        /// <summary>
        /// Initializes a new instance of the NavigationItemInternal.
        /// </summary>
        /// <param name="name">The name.</param>
        public NavigationItemInternal(string name) : this()
        {
            // Whitespace-only names are rejected too, with ArgumentNullException.
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentNullException("name");
            }
            // Name and Title start out equal.
            this.Name = this.Title = name;
        }
        #endregion

        #region Finalizer
        /// <summary>
        /// Finalizes an instance of the class.
        /// </summary>
        /// <remarks>Finalizer is defined so we will log for each object created.</remarks>
        ~NavigationItemInternal()
        {
            try
            {
                // Dispose(false) skips all managed cleanup. The catch keeps an exception from
                // leaving the finalizer thread, where it would end the process.
                Dispose(false);
                Logger.LogDispose(this.GetType().FullName);
            }
            catch
            {
                // avoid to throw an exception in log, due to it will cause a crash
            }
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Shortcut Key which can be used to navigate
        /// </summary>
        public virtual string ShortcutKey { get; set; }

        /// <summary>
        /// Gets or sets the secondary text, which will be used in exploration navigation, which will be displayed for each navigation item
        /// </summary>
        public virtual string SecondaryText { get; set; }

        /// <summary>
        /// Gets or sets to determine whether to hide item in designers or not.
        /// </summary>
        public virtual bool IsHidden { get; set; }

        /// <summary>
        /// Gets or sets to determine whether to make the item visibile at runtime or not
        /// </summary>
        public virtual bool Visible { get; set; }

        /// <summary>
        /// Gets or sets to ensure that whether item selected or unchecked
        /// </summary>
        public virtual bool Checked { get; set; }

        /// <summary>
        /// Gets or sets holds reference to NavigationModel which is parent of Navigation Item
        /// </summary>
        public NavigationModel NavigationModel { get; set; }

        /// <summary>
        /// Gets or sets the flag indicating whether the childern has been loaded or not
        /// </summary>
        internal virtual bool ChildrenLoaded { get; set; }

        /// <summary>
        /// Returns nearest valid area item in the navigation model
        /// </summary>
        public virtual NavigationItem AreaItem { get { return null; } }

        /// <summary>
        /// Returns whether an item is overriding auto fill or not
        /// </summary>
        public bool IsAutoFillModeOverride { get { return !this.NavItemsCore.InheritAutoFillMode; } }
        #endregion

        #region Overrided properties
        /// <inheritdoc />
        public virtual string ItemType
        {
            // This is a literal, not derived from the type, so renaming the class, namespace or
            // assembly needs it changed by hand.
            get { return "ElleLix.Client.Navigation.Internal.NavigationItemInternal, ElleLix.Client.Navigation.Internal"; }
        }

        /// <inheritdoc cref="NavigationItem.IsCustom" />
        public virtual bool IsCustom
        {
            get { return true; }
        }

        /// <inheritdoc />
        public virtual ReadOnlyObservableActionCollection CustomActions
        {
            get
            {
                return this.NavItemsCore?.Actions;
            }
        }

        /// <inheritdoc />
        public override bool HasItems
        {
            get
            {
                // A null Items gives false, since a lifted comparison with null is false. Outside
                // design mode each call builds a filtered list just to count it.
                return this.Items?.Count > 0;
            }
        }

        /// <inheritdoc />
        public override ReadOnlyNavigationItemCollection Items
        {
            // Outside design mode each read builds a new filtered collection, so a caller holding
            // one does not see later adds or removals.
            get { return GetItems(); }
        }

        /// <inheritdoc />
        public virtual ReadOnlyObservableActionCollection Actions
        {
            get
            {
                return this.NavItemsCore?.Actions;
            }
        }

        /// <inheritdoc />
        public virtual AutoFillPanesMode AutoFillPanesMode
        {
            get
            {
                // While an item inherits, the value comes from the nearest ancestor that does not
                // inherit, or from the root's own field when every ancestor inherits. A child and
                // grandchild that both inherit from a parent set to one mode both report that
                // mode.
                if (this.NavItemsCore.InheritAutoFillMode && this.Parent != null)
                {
                    return (this.Parent as NavigationItemInternal).AutoFillPanesMode;
                }
                return this.autoFillPanesMode;
            }
            set
            {
                // When an item sets its own auto fill mode, then all the child navigation items who was inheriting 
                // parent's auto fill mode will continue to use the parent's auto fill mode since 
                // auto fill inheritance flad is true.
                this.autoFillPanesMode = value;
                this.NavItemsCore.SetAutoFillInheritanceStatus(this.autoFillPanesMode);
                OnPropertyChanged("AutoFillPanesMode");
            }
        }

        /// <summary> 
        /// Gets the Content Items List
        /// </summary>
        internal ReadOnlyObservableHierarchyContentItemCollection ContentItems
        {
            get
            {
                // In design mode or without App, a new empty collection is returned on each call.
                if (App == null || App.IsDesignMode)
                {
                    return new ReadOnlyObservableHierarchyContentItemCollection(new ObservableCollection<HierarchyContentItem>());
                }
                return GetContentItems();
            }
        }
        #endregion

        #region Protected overridden properties

        /// <inheritdoc />
        public override string Path
        {
            get
            {
                // The path is computed once and cached. It is returned unchanged until ItemPath is
                // emptied, as ResetItemsPath does for a whole subtree.
                if (string.IsNullOrEmpty(this.ItemPath))
                {
                    this.ItemPath = PathUtil.GetItemPath(this);
                }

                return this.ItemPath;
            }
        }

        /// <inheritdoc />
        public override NavigationItemType NavItemType { get { return NavigationItemType.Custom; } }
        #endregion

        #region Public methods

        /// <summary>
        /// Sets the item access level.
        /// </summary>
        /// <param name="value">The value.</param>
        public virtual void SetAccessLevel(int value)
        {
            this.AccessLevel = value;
            OnPropertyChanged("AccessLevel");
        }

        /// <summary>
        /// Sets the item logged in user roles.
        /// </summary>
        /// <param name="value">The value.</param>
        public virtual void SetLoggedInUserRoles(string value)
        {
            this.LoggedInUserRoles = value;
            OnPropertyChanged("LoggedInUserRoles");
        }

        /// <summary>
        /// Sets the name.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <exception cref="NavigationItemInvalidPropertyException">Invalid Name</exception>
        public void SetName(string value)
        {
            ValidateNameResult validateNameResult = this.NavItemsCore.ValidateName(value);

            // NameIsNotChanged is accepted as well, so setting the current name again still raises
            // the Name change.
            if (validateNameResult == ValidateNameResult.Success || validateNameResult == ValidateNameResult.NameIsNotChanged)
            {
                this.Name = value;
                OnPropertyChanged("Name");
            }
            else
            {
                string errorMessage = NavigationItemsCore.GetErrorMessage(validateNameResult);
                // The text from GetErrorMessage is used as a format string, with the rejected name
                // as {0}.
                throw new NavigationItemInvalidPropertyException(string.Format(CultureInfo.CurrentCulture, errorMessage, value));
            }
        }

        /// <summary>
        /// Sets the has errors.
        /// </summary>
        /// <param name="value">The value.</param>
        public virtual void SetHasErrors(bool value)
        {
            this.HasErrors = value;
            if (!HasErrors)
            {
                // Clearing the flag also clears the text, so old messages do not carry over.
                this.Errors = string.Empty;
            }
        }

        /// <summary>
        /// Sets the errors.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetErrors(string value)
        {
            if (!string.IsNullOrEmpty(this.Errors))
            {
                // New errors are appended on a new line: "A" then "B" gives "A" and "B" on
                // separate lines. Only SetHasErrors(false) empties them.
                this.Errors = string.Join(Environment.NewLine, new[] { this.Errors, value });
            }
            else
            {
                this.Errors = value;
            }
        }

        /// <summary>
        /// Sets the title.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetTitle(string value)
        {
            this.Title = value;
            OnPropertyChanged("Title");
        }

        /// <summary>
        /// Sets the parent.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetParent(NavigationItem value)
        {
            this.Parent = value;
        }

        /// <summary>
        /// Sets the current asset which holds all the runtime values
        /// </summary>
        /// <param name="currentAsset"></param>
        public virtual void SetCurrentAsset(string currentAsset)
        {
            this.AssetName = currentAsset;
            OnPropertyChanged("AssetName");
        }

        /// <summary>
        /// Sets the current area which holds all the runtime values
        /// </summary>
        /// <param name="currentArea"></param>
        public virtual void SetCurrentArea(string currentArea)
        {
            this.AreaName = currentArea;
            OnPropertyChanged("AreaName");
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Adds the specified navigation item to the end of existing navigation item
        /// </summary>
        /// <param name="item"> navigation item to be added</param>
        public virtual void AddItem(NavigationItemInternal item)
        {
            // Both events of the child are hooked below. Its property changes arrive here as
            // Replace collection-change events, and its collection changes are raised again
            // unchanged, so every change climbs to the top of the tree. Adding the same item twice
            // subscribes twice and forwards each of its changes twice.
            this.NavItemsCore.AddItem(item);
            // Since the navigation model is a hierarchy of navigation items subscribe to property
            // changes of all child navigation items, so that the navigation events are fired to the top of the 
            // navigation hierarchy.
            item.PropertyChanged += this.OnItemPropertyChanged;
            item.CollectionChangedEvent += this.OnCollectionChanged;
            OnCollectionChangedEvent(new NotifyNavigationModelChangedEventArgs
                (NotifyCollectionChangedAction.Add, item));
        }

        /// <summary>
        /// Adds the copied item.
        /// </summary>
        /// <param name="item">The item.</param>
        public virtual void AddCopiedItem(NavigationItemInternal item)
        {
            // Unlike AddItem, no handlers are attached and no Add event is raised, so changes in
            // this child are not forwarded by this item.
            this.NavItemsCore.AddItem(item);
        }

        /// <summary>
        /// Inserts the specified navigation item at the specified index in the child list
        /// </summary>
        /// <param name="item"> navigation item to be added.</param>
        /// <param name="index"> zero based index for item to inserted. </param>
        public virtual void InsertItem(NavigationItemInternal item, int index)
        {
            // No handlers are attached and no event is raised here either, so changes in an
            // inserted child are not forwarded.
            this.NavItemsCore.InsertItem(item, index);
        }

        /// <summary>
        /// Removes the specified navigation item from the child list
        /// </summary>
        /// <param name="item"> navigation item to be added.</param>
        public virtual void RemoveItem(NavigationItemInternal item)
        {
            this.NavItemsCore.RemoveItem(item);
            item.SetParent(null);
            // Unsubscribe the property changed of all child navigation items
            item.PropertyChanged -= this.OnItemPropertyChanged;
            item.CollectionChangedEvent -= this.OnCollectionChanged;
            OnCollectionChangedEvent(new NotifyNavigationModelChangedEventArgs
                (NotifyCollectionChangedAction.Remove, item));
        }

        /// <summary>
        /// Removes navigation item parent link for the specified item, while cutting and
        /// pasting to the same parent item. This will avoid item being removed from the 
        /// next level items collection.
        /// </summary>
        /// <param name="item">Item to be removed.</param>
        public virtual void RemoveNavigationItemParentLink(NavigationItemInternal item)
        {
            // Unlike RemoveItem, the handlers stay attached and no Remove event is raised.
            this.NavItemsCore.RemoveNavigationItemParentLink(item);
            item.SetParent(null);
        }

        /// <summary>
        /// Adds the navigation action to items list
        /// </summary>
        /// <param name="action"> navigation action to be added. </param>
        public virtual void AddAction(NavigationAction action)
        {
            this.NavItemsCore.AddAction(action);
            // "AddAction" and "RemoveAction" are not property names. Listeners see these strings
            // as the property name, and ancestors receive them inside Replace events.
            OnPropertyChanged("AddAction");
        }

        /// <summary>
        /// Removes the specified navigation action from the action list
        /// </summary>
        /// <param name="action"> navigation action to be removed. </param>
        public virtual void RemoveAction(NavigationAction action)
        {
            this.NavItemsCore.RemoveAction(action);
            OnPropertyChanged("RemoveAction");
        }

        /// <summary>
        /// Executes all the actions for a navigation item
        /// </summary>
        public virtual void ExecuteActions()
        {
            // Raises an event on top level navigation model so that the UI can react to action dynamically.
            NavigationItemsCore.ExecuteActions(this);
        }

        /// <summary>
        /// Gets the screen info based on auto fill mode
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public virtual IEnumerable<ScreenInfo> GetScreenInfoByAutoFillMode()
        {
            return NavigationItemsCore.GetScreenInfoByAutoFillMode(this);
        }

        /// <inheritdoc />
        public virtual void Load(BinaryReader reader, int version)
        {
            Load(reader, version, null);
        }

        /// <inheritdoc />
        public virtual void Load(BinaryReader reader, int version, IVisualElementReferenceList references)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            // Deserialize all the navigation item properties
            NavigationItemsSerializer.LoadNavigationItemProperties(this, reader, version, references);
            // Load reads in the order Save writes: item properties first, then the auto-fill
            // inheritance status. The two methods must stay in step.
            this.NavItemsCore.LoadAutoFillInheritanceStatus(reader, version);
        }

        /// <inheritdoc />
        public virtual void Save(BinaryWriter writer)
        {
            Save(writer, null, null);
        }

        /// <inheritdoc />
        public virtual void Save(BinaryWriter writer, IVisualElementReferenceList references, IObjectReferenceList objectReferences)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            // Serialize all navigation item properties
            NavigationItemsSerializer.SaveNavigationItemProperties(this, writer, references, objectReferences);
            this.NavItemsCore.SaveAutoFillInheritanceStatus(writer);
        }

        /// <summary>
        /// Load all the references
        /// </summary>
        /// <param name="references">reference list</param>
        public virtual void LoadReferences(IVisualElementReferenceList references)
        {
            ThrowHelper.ThrowIfArgumentNull(references, "references");
            this.NavItemsCore.LoadReferences(references);
        }

        /// <summary>
        /// To reset the PreviousViewAppNavItem's NavigationModel Property.
        /// When a new variant/runtime is created then the previousViewApp's navigation model that was held on to
        /// needs to be updated to point to the new navigation model.
        /// </summary>
        /// <param name="navigationModel">The new navigation model that will point to this item</param>
        /// <param name="cancellationToken">Cancellation token</param>
        internal void ResetParentNavModel(NavigationModel navigationModel, CancellationToken cancellationToken)
        {
            // Cancellation is checked before this item and before each child, so a cancelled run
            // can leave part of the tree pointing to the new model and part to the old one.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Each call has its own try, so an exception in one child's subtree is logged there
            // and its siblings are still processed.
            try
            {
                this.NavigationModel = navigationModel;
                Logger.LogCustom(CustomLogFlags.NavWithIdentity, () =>
                    string.Format(
                    "new NavModel's Item with Id {0} and Path {1} set to point to running viewapp's navigation model. the Instance of NavModel that it is now pointing to is {2}",
                        this.GetHashCode(), this.Path, (this.NavigationModel as NavigationModelInternal).NavModelInstanceCode));

                foreach (NavigationItemInternal item in this.NavItemsCore?.Items)
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }
                    item?.ResetParentNavModel(navigationModel, cancellationToken);
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarning(() => ex.ToString());
            }
        }

        public void ResetItemsPath()
        {
            try
            {
                this.ItemPath = string.Empty;
                if (this.HasItems)
                {
                    // Outside design mode Items is the filtered list, so this reaches only
                    // children the signed-in user may see.
                    foreach (var item in this.Items)
                    {
                        ((NavigationItemInternal)item).ResetItemsPath();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarning(() => ex.ToString());
            }
        }

        /// <summary>
        /// Copy custom actions
        /// </summary>
        /// <param name="newNavigationItem">The new navigation item.</param>
        public void CopyCustomActions(NavigationItemInternal newNavigationItem)
        {
            if (this.CustomActions.Count > 0)
            {
                foreach (NavigationAction item in this.CustomActions)
                {
                    // Each action is cloned, and each AddAction raises its own "AddAction" change,
                    // so copying N actions gives N notifications.
                    newNavigationItem.AddAction(item.Clone());
                }
            }
        }

        /// <summary>
        /// Copy children navigation items.
        /// </summary>
        /// <param name="newNavigationItem">The new navigation item.</param>
        public void CopyChildren(NavigationItemInternal newNavigationItem)
        {
            // For copy item and paste as new item
            if (this.NavItemsCore?.Items?.Count > 0)
            {
                // The same child instances are handed to the new item without cloning here. The
                // source then drops its links to them.
                foreach (var item in this.NavItemsCore?.Items)
                {
                    newNavigationItem.AddCopiedItem(item as NavigationItemInternal);
                }
                this.NavItemsCore?.RemoveChildrenLink();
                // Cleared so the new item's children are treated as not yet loaded.
                newNavigationItem.ChildrenLoaded = false;
            }
        }

        /// <summary>
        /// Gets the content item in all next level nav items by levelsToConsider.
        /// </summary>
        /// <param name="levelsToConsider"></param>
        /// <returns></returns>
        internal IList<HierarchyContentItem> GetNextLevelContentItems(int levelsToConsider = 0)
        {
            List<HierarchyContentItem> hierarchyContentItems = new List<HierarchyContentItem>();
            ReadOnlyNavigationItemCollection items = this.Items;
            if (items != null)
            {
                // The count is lowered before the loop, so direct children are always included,
                // and deeper levels are added only while the lowered count stays above zero. With
                // 0 or 1 only children are read; with 2, children and grandchildren; with 3, three
                // levels.
                --levelsToConsider;
                foreach (var item in items)
                {
                    if (item is NavigationItemInternal nav)
                    {
                        hierarchyContentItems.AddRange(nav.ContentItems);
                        if (levelsToConsider > 0)
                        {
                            hierarchyContentItems.AddRange(nav.GetNextLevelContentItems(levelsToConsider));
                        }
                    }
                }
            }
            return hierarchyContentItems;
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Releases all the resources associated with the instance of class.
        /// </summary>
        /// <param name="disposing">To identify whether method called from dispose or destructor.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribe the property changed of all child navigation items
                PropertyChanged -= this.OnItemPropertyChanged;
                CollectionChangedEvent -= this.OnCollectionChanged;
                // The core is disposed before the parent and model links are cleared.
                NavItemsCore?.Dispose();
                // After disposal NavItemsCore is null. Members that use it without a null check,
                // such as AutoFillPanesMode, SetName and AddItem, then throw
                // NullReferenceException.
                NavItemsCore = null;
                this.SetParent(null);
                this.NavigationModel = null;
            }
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Called when [collection changed event].
        /// </summary>
        /// <param name="eventArgs">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs" /> instance containing the event data.</param>
        protected virtual void OnCollectionChangedEvent(NotifyCollectionChangedEventArgs eventArgs)
        {
            if (CollectionChangedEvent != null)
            {
                CollectionChangedEvent(this, eventArgs);
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Propagate child property change
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Property Changed event args</param>
        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChange(sender, e.PropertyName);
        }

        /// <summary>
        /// Notifies the property change.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="propertyName">Name of the property.</param>
        private void NotifyPropertyChange(object sender, string propertyName)
        {
            OnCollectionChangedEvent(new NotifyNavigationModelChangedEventArgs
                (NotifyCollectionChangedAction.Replace, sender, propertyName));
        }

        /// <summary>
        /// Called when [collection changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnCollectionChangedEvent(e);
        }
        #endregion

        #region Internal methods
        internal virtual ReadOnlyNavigationItemCollection GetItems()
        {
            if (this.App == null || this.App.IsDesignMode)
            {
                return this.NavItemsCore?.Items;
            }

            return GetFilteredItems();
        }

        /// <summary>
        /// returns only authorised NavigationItems according to logged in user, if user
        /// has proper role and access level to view or not.
        /// </summary>
        private ReadOnlyNavigationItemCollection GetFilteredItems()
        {
            ReadOnlyNavigationItemCollection itemCollection = this.NavItemsCore.Items;
            ObservableCollection<NavigationItem> loggedInItems = new ObservableCollection<NavigationItem>();
            foreach (NavigationItem item in itemCollection)
            {
                // An item skips the checks only when its access level is -1 and its roles string
                // is null or empty. Items built by the constructor carry "Not Configured" instead,
                // so they go through HasRole and HasAccessLevel, and both let them through.
                // Example: an item with level 3 and roles "Operator, Admin" is shown to a user
                // with level 5 and role "Admin", and hidden from a user with level 2 whatever the
                // roles.
                int itemAccessLevel = item.AccessLevel;
                string itemRoles = item.LoggedInUserRoles;
                // If access level is '-1' or roles list is null, then its open for all. 
                // So it can be added.
                if (itemAccessLevel != NavItemDefaultAccessLevel || !string.IsNullOrEmpty(itemRoles))
                {
                    // If user's role is matching with the one configured for the item 
                    // & have proper access level then only add.
                    if (HasRole(itemRoles) && HasAccessLevel(itemAccessLevel))
                    {
                        loggedInItems.Add(item);
                    }
                }
                else
                {
                    loggedInItems.Add(item);
                }
            }
            return new ReadOnlyNavigationItemCollection(loggedInItems);
        }

        /// <summary>
        /// determines whether the logged in user has proper access level or not to a navigation node
        /// </summary>
        /// <param name="itemAccessLevel">Logged in user's access level</param>
        /// <returns>returns true/false</returns>
        private static bool HasAccessLevel(int itemAccessLevel)
        {
            int loggedinLevel = MyViewApp.Security.LoggedInAccessLevel;
            // If item access level is not configured in platform, then it has open access
            if (itemAccessLevel == NavItemDefaultAccessLevel)
            {
                return true;
            }
            // IF user's access level is greater than equals to item access level, then user has open access.
            if (loggedinLevel >= itemAccessLevel)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determine whether the logged in user's role match with NavigationItem configured roles or not
        /// </summary>
        /// <param name="itemRoles">Item's configured roles</param>
        /// <returns>returns true/false</returns>
        private static bool HasRole(string itemRoles)
        {
            // If itemRoles is not null
            if (!string.IsNullOrEmpty(itemRoles))
            {
                // when item roles is configured for "Not Configured" , it shows for all users
                // No need to filter
                if (itemRoles == "Not Configured" || MatchUserRole(itemRoles))
                {
                    return true;
                }
                return false;
            }
            else
            {
                // A null or empty roles string places no role restriction.
                return true;
            }
        }

        /// <summary>
        /// Validates the item roles against logged-in user roles
        /// </summary>
        /// <param name="itemRoles">Roles set in the platform for a navigation node</param>
        /// <returns>returns true/false</returns>
        private static bool MatchUserRole(string itemRoles)
        {
            string userRoles = MyViewApp.Security.LoggedInUserRoles;
            // Both lists are split on commas with each entry trimmed, so "Admin , Ops" gives
            // "Admin" and "Ops".
            string[] userRolesData = userRoles.Split(new[] { ',' }).Select(s => s.Trim()).ToArray();

            //split the 'roles' with ',' and trim the whitespaces
            string[] roles = itemRoles.Split(new[] { ',' }).Select(s => s.Trim()).ToArray();

            // A match needs one user role equal to one item role after trimming. Contains uses
            // ordinal, case-sensitive equality, so "admin" does not match "Admin".
            return userRolesData.Select(role => role.Trim()).ToArray()
                .Any(role => roles.Contains(role));
        }
        #endregion

        #region Private Methods

        private ReadOnlyObservableHierarchyContentItemCollection GetContentItems()
        {
            AssetBaseNavigationItemInternal assetNavItemInternal = this as AssetBaseNavigationItemInternal;
            if (assetNavItemInternal != null && assetNavItemInternal.HierarchyItem != null)
            {
                return assetNavItemInternal.HierarchyItem.ContentItems;
            }

            return new ReadOnlyObservableHierarchyContentItemCollection(new ObservableCollection<HierarchyContentItem>());
        }

        #endregion
    }
    #endregion

    /// <summary>
    /// Models are keyed by Name with the default ordinal, case-sensitive string comparer.
    /// </summary>
    public class NavigationModelCollection : IEnumerable<NavigationModel>
    {
        public NavigationModelCollection()
        {
            this.navigationModels = new ConcurrentDictionary<string, NavigationModel>();
        }

        public NavigationModel this[string navigationModel]
        {
            get
            {
                if (string.IsNullOrEmpty(navigationModel))
                {
                    throw new ArgumentNullException("navigationModel");
                }
                NavigationModel item;
                // An unknown name gives null rather than an exception; only a null or empty name
                // throws.
                this.navigationModels.TryGetValue(navigationModel, out item);
                return item;
            }
        }

        public void Add(NavigationModelInternal navigationModel)
        {
            if (navigationModel == null)
            {
                throw new ArgumentNullException("navigationModel");
            }
            NavigationModel item;
            // A model whose name is already present is ignored, so the first one added for a name
            // stays.
            if (!navigationModels.TryGetValue(navigationModel.Name, out item))
            {
                navigationModels.TryAdd(navigationModel.Name, navigationModel);
            }
        }

        public void Remove(string navigationModelName)
        {
            if (string.IsNullOrEmpty(navigationModelName))
            {
                throw new ArgumentNullException("navigationModelName");
            }
            NavigationModel item;
            // Removing a name that is not present does nothing.
            navigationModels.TryRemove(navigationModelName, out item);
        }

        public IEnumerator<NavigationModel> GetEnumerator()
        {
            // Enumeration walks a snapshot of the values, in no set order.
            return this.navigationModels.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.navigationModels.Values.GetEnumerator();
        }

        private readonly ConcurrentDictionary<string, NavigationModel> navigationModels;
    }
}
