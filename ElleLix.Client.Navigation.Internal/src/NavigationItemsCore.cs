using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using ElleLix.Client.CommonTypes;
using ElleLix.Client.Navigation.Action;
using ElleLix.Visualization.Client.Common;

namespace ElleLix.Client.Navigation.Internal
{
    /// <summary>
    /// The children, actions and auto fill state of one navigation item.
    /// </summary>
    public class NavigationItemsCore : IDisposable
    {
        private static readonly char[] InvalidNameCharacters = { '\\' };

        private readonly NavigationItemInternal owner;
        private readonly ObservableCollection<NavigationItem> items = new ObservableCollection<NavigationItem>();
        private readonly ObservableCollection<NavigationAction> actions = new ObservableCollection<NavigationAction>();

        internal NavigationItemsCore(NavigationItemInternal owner)
        {
            this.owner = owner;
            this.Items = new ReadOnlyNavigationItemCollection(this.items);
            this.Actions = new ReadOnlyObservableActionCollection(this.actions);
            this.InheritAutoFillMode = true;
        }

        /// <summary>
        /// Gets all child items, whoever may see them.
        /// </summary>
        public ReadOnlyNavigationItemCollection Items { get; }

        /// <summary>
        /// Gets the item's actions.
        /// </summary>
        public ReadOnlyObservableActionCollection Actions { get; }

        /// <summary>
        /// Gets whether the item takes its auto fill mode from its parent.
        /// </summary>
        public bool InheritAutoFillMode { get; private set; }

        /// <summary>
        /// An item given its own auto fill mode keeps it: it no longer inherits its parent's.
        /// </summary>
        public void SetAutoFillInheritanceStatus(AutoFillPanesMode autoFillPanesMode)
        {
            this.InheritAutoFillMode = false;
        }

        public void LoadAutoFillInheritanceStatus(BinaryReader reader, int version)
        {
            this.InheritAutoFillMode = reader.ReadBoolean();
        }

        public void SaveAutoFillInheritanceStatus(BinaryWriter writer)
        {
            writer.Write(this.InheritAutoFillMode);
        }

        /// <summary>
        /// Checks a new name for the item: it must not be empty, hold a backslash (which separates the names of
        /// a path) or be a sibling's name, compared without case.
        /// </summary>
        public ValidateNameResult ValidateName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return ValidateNameResult.NameIsEmpty;
            }

            if (name == this.owner.Name)
            {
                return ValidateNameResult.NameIsNotChanged;
            }

            if (name.IndexOfAny(InvalidNameCharacters) >= 0)
            {
                return ValidateNameResult.NameHasInvalidCharacters;
            }

            if (this.owner.Parent is NavigationItemInternal parent &&
                parent.NavItemsCore.items.Any(item => item != this.owner && string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                return ValidateNameResult.NameAlreadyExists;
            }

            return ValidateNameResult.Success;
        }

        /// <summary>
        /// The message of a failed name check, with the rejected name as {0}.
        /// </summary>
        public static string GetErrorMessage(ValidateNameResult validateNameResult)
        {
            switch (validateNameResult)
            {
                case ValidateNameResult.NameIsEmpty:
                    return "The name '{0}' is empty.";
                case ValidateNameResult.NameHasInvalidCharacters:
                    return "The name '{0}' contains a backslash.";
                case ValidateNameResult.NameAlreadyExists:
                    return "An item named '{0}' already exists at this level.";
                default:
                    return "The name '{0}' is not valid.";
            }
        }

        /// <summary>
        /// Adds the child at the end.
        /// </summary>
        public void AddItem(NavigationItemInternal item)
        {
            this.InsertItem(item, this.items.Count);
        }

        /// <summary>
        /// Inserts the child at the index; it and the items under it join the owner's model, and their paths
        /// are made again.
        /// </summary>
        public void InsertItem(NavigationItemInternal item, int index)
        {
            this.items.Insert(index, item);
            item.SetParent(this.owner);
            if (this.owner.NavigationModel != null)
            {
                item.ResetParentNavModel(this.owner.NavigationModel, CancellationToken.None);
            }

            item.ResetItemsPath();
        }

        public void RemoveItem(NavigationItemInternal item)
        {
            this.items.Remove(item);
        }

        public void RemoveNavigationItemParentLink(NavigationItemInternal item)
        {
            this.items.Remove(item);
        }

        /// <summary>
        /// Drops the links to the children, which another item has taken over.
        /// </summary>
        public void RemoveChildrenLink()
        {
            this.items.Clear();
        }

        public void AddAction(NavigationAction action)
        {
            this.actions.Add(action);
            action.ParentItem = this.owner;
        }

        public void RemoveAction(NavigationAction action)
        {
            this.actions.Remove(action);
            action.ParentItem = null;
        }

        /// <summary>
        /// Loads the references of the item's actions and of the items under it.
        /// </summary>
        public void LoadReferences(IVisualElementReferenceList references)
        {
            foreach (NavigationAction action in this.actions)
            {
                action.LoadReferences(references);
            }

            foreach (NavigationItemInternal item in this.items)
            {
                item.LoadReferences(references);
            }
        }

        /// <summary>
        /// Makes the item the current item of its model, which announces it so that the host runs the item's
        /// actions. An item outside a model is not navigated to.
        /// </summary>
        public static void ExecuteActions(NavigationItemInternal item)
        {
            (item.NavigationModel as NavigationModelInternal)?.SetCurrentItem(item);
        }

        /// <summary>
        /// The panes to fill when the item is navigated to: those of its own actions, then, for panes still
        /// empty and as its auto fill mode says, those of its ancestors from the nearest up (Up) and of the
        /// items under it in order (Down).
        /// </summary>
        public static IEnumerable<ScreenInfo> GetScreenInfoByAutoFillMode(NavigationItemInternal item)
        {
            List<ScreenInfo> screens = new List<ScreenInfo>();
            AddScreens(screens, item);
            AutoFillPanesMode mode = item.AutoFillPanesMode;
            if (mode == AutoFillPanesMode.Up || mode == AutoFillPanesMode.UpAndDown)
            {
                for (NavigationItemInternal parent = item.Parent as NavigationItemInternal; parent != null; parent = parent.Parent as NavigationItemInternal)
                {
                    AddScreens(screens, parent);
                }
            }

            if (mode == AutoFillPanesMode.Down || mode == AutoFillPanesMode.UpAndDown)
            {
                AddDescendantScreens(screens, item);
            }

            return screens;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            foreach (NavigationAction action in this.actions)
            {
                action.Dispose();
            }

            foreach (NavigationItemInternal item in this.items.ToList())
            {
                item.Dispose();
            }

            this.actions.Clear();
            this.items.Clear();
        }

        private static void AddDescendantScreens(List<ScreenInfo> screens, NavigationItemInternal item)
        {
            foreach (NavigationItemInternal child in item.Items)
            {
                AddScreens(screens, child);
                AddDescendantScreens(screens, child);
            }
        }

        private static void AddScreens(List<ScreenInfo> screens, NavigationItemInternal source)
        {
            foreach (NavigationAction action in source.Actions)
            {
                if (!string.IsNullOrEmpty(action.PaneName) &&
                    !screens.Any(screen => screen.ScreenName == action.ScreenName && screen.PaneName == action.PaneName))
                {
                    screens.Add(new ScreenInfo(action.ScreenName, action.PaneName, action));
                }
            }
        }
    }
}
