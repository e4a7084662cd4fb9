/*
 * Shows named content in a layout pane as a navigation action and stores that action in a binary
 * stream together with a shared reference list. Execute resolves an IShowContent service, checks
 * that Value is set and hands off to CallShowInPane, which packs the pane, layout and property
 * overrides into ShowInPaneParameters. Loading runs in layers: LoadVersion1 reads the basic fields
 * and resolves the reference, LoadVersion2 adds property overrides, and LoadLatestVersion adds a
 * category marker and, from version 10, the content data. Data older than version 10 gets a
 * Content object built from its category. The lazily created content controller depends on Value,
 * so changing Value, resetting the override collection or disposing the action drops the
 * controller. AutoFillPanes walks up the chain of host panes to build a pane path and then runs
 * the content actions that the navigation extension returns for it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ElleLix.Client.CommonCore;
using ElleLix.Client.CommonTypes;
using ElleLix.Client.CommonUtil;
using ElleLix.Client.ContentManager;
using ElleLix.Client.Navigation.Action;
using ElleLix.Client.ViewApp.CommonTypes;
using ElleLix.Diagnostics;
using ElleLix.Visualization.Client.Application;
using ElleLix.Visualization.Client.Application.Service.Support;
using ElleLix.Visualization.Client.Application.View;
using ElleLix.Visualization.Client.Common;
using ElleLix.Visualization.Layout.Model;
using ElleLix.Visualization.Layout.ViewModel;
using ElleLix.Visualization.SymbolsMetadata;

namespace ElleLix.Client.Navigation.Internal.Action
{
    /// <summary>
    /// Represents the <see cref="ShowContentAction"/> available for internal use.
    /// </summary>
    public partial class ShowContentActionInternal : ShowContentAction, IAutoFillContent
    {
        private const string TimestampFile = "LastAssemblyPublishedTimestamp.dat";
        /// <summary>
        /// Filled on first access through the App property and reused after that.
        /// </summary>
        private ElleLix.Visualization.Client.Application.View.App app;
        /// <summary>
        /// Created by reflection in the constructor, read in LoadVersion2, upgraded from old data
        /// in UpdateContentForVersionLessThan10 and disposed and cleared in Dispose.
        /// </summary>
        private PropertyOverrides propertyOverrides;
        /// <summary>
        /// Built on demand by CotentController. It is set back to null when Value changes, when the
        /// override collection is reset for a non-Symbol category, and on Dispose, so the next
        /// access asks the content provider again.
        /// </summary>
        private IContentController contentController;
        private string contentValue;
        /// <summary>
        /// Backing field for Content; the Content setter moves the override-collection subscription
        /// whenever this changes.
        /// </summary>
        private Content content;

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowContentActionInternal"/> class.
        /// </summary>
        public ShowContentActionInternal()
        {
            // -1 means no reference entry has been registered yet. Save writes whatever index is
            // held, and CalculateSerializationValues replaces it when a reference list is given.
            this.ReferenceIndex = -1;
            IsValidContent = true;
            // The override type is found by its assembly-qualified name at run time. The 'as' cast
            // yields null if the created object is not a PropertyOverrides.
            Type type = Type.GetType("ElleLix.Client.Navigation.Internal.PropertyOverridesInternal, " +
                                      "ElleLix.Client.Navigation.Internal");
            propertyOverrides = Activator.CreateInstance(type) as PropertyOverrides;
            // Links the override set back to the action that owns it.
            propertyOverrides.Action = this;
        }

        /// <summary>
        /// Gets the application specific identifier of this <see cref="ShowContentActionInternal"/>.
        /// </summary>
        /// <value>The action type.</value>
        public override string ActionType
        {
            get
            {
                // The identifier is the assembly-qualified name of this class.
                return "ElleLix.Client.Navigation.Internal.Action.ShowContentActionInternal, " +
                    "ElleLix.Client.Navigation.Internal.Action";
            }
        }

        /// <summary>
        /// Gets or sets the content to show.
        /// </summary>
        /// <value>The content to show.</value>
        public override string Value
        {
            get
            {
                return this.contentValue;
            }

            set
            {
                // Assigning the same string does nothing, so an equal value keeps the current
                // controller and raises no change notification.
                if (this.contentValue != value)
                {
                    this.contentValue = value;
                    // The controller was built for the old value, so it is disposed and cleared
                    // here; CotentController builds a new one for the new value on the next
                    // access.
                    IDisposable contentControllerAsIDisposable = this.contentController as IDisposable;
                    if (contentControllerAsIDisposable != null)
                    {
                        contentControllerAsIDisposable.Dispose();
                    }

                    this.contentController = null;
                    // Raised only after the value is stored and the controller is cleared, so
                    // listeners see the new state.
                    this.OnPropertyChanged("Value");
                }
            }
        }

        /// <summary>
        /// Gets the content controller.
        /// </summary>
        /// <value>The content controller.</value>
        public IContentController CotentController
        {
            get
            {
                // Returns the cached controller, or asks App.ContentProvider for one and caches
                // it. If App or the provider is null, the result is null and nothing is cached, so
                // a later call tries again.
                return this.contentController ?? (this.contentController = App?.ContentProvider?.GetContentController(this));
            }
        }

        /// <summary>
        /// Gets the current <see cref="View.App"/>.
        /// </summary>
        /// <value>The current <see cref="View.App"/>.</value>
        private ElleLix.Visualization.Client.Application.View.App App
        {
            get
            {
                // Caches App.Application the first time it is non-null; until then every access
                // reads it again.
                return this.app ?? (this.app = ElleLix.Visualization.Client.Application.View.App.Application);
            }
        }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>The content.</value>
        public override ViewApp.CommonTypes.Content Content
        {
            get
            {
                return this.content;
            }

            set
            {
                // Unsubscribes from the old content first so its override changes stop reaching
                // this action. Assigning the same content removes the handler and adds it again,
                // leaving one subscription.
                if (this.content?.ContentPropertyOverride != null)
                {
                    this.content.ContentPropertyOverride.CollectionChanged
                        -= this.OnPropertyOverridesCollectionChanged;
                }

                this.content = value;

                if (this.content?.ContentPropertyOverride != null)
                {
                    this.content.ContentPropertyOverride.CollectionChanged
                        += this.OnPropertyOverridesCollectionChanged;
                }

                // FullQualifiedName depends on ContentCategory and Value, so both must be set
                // before Content. Widgets use Value as it is; other categories use the namespace
                // and file name parsed from Value. Clone assigns them in that order.
                AppContent appContent = this.Content as AppContent;
                if (appContent != null)
                {
                    if (this.ContentCategory == "Widget")
                    {
                        appContent.FullQualifiedName = this.Value;
                    }
                    else
                    {
                        appContent.FullQualifiedName = GetContentFullyQualifiedName();
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether [can execute].
        /// </summary>
        /// <returns>The value indicating whether the action can be executed.</returns>
        public override bool CanExecute()
        {
            // No precondition is checked here; Execute does its own checks and throws.
            return true;
        }

        /// <summary>
        /// Executes the current <see cref="ShowContentActionInternal" />.
        /// </summary>
        /// <param name="parameters">The action parameters.</param>
        /// <exception cref="ElleLix.Client.Navigation.Action.NavigationActionException">
        /// A failure prevented successful execution.
        /// </exception>
        public override void Execute(ActionParameters parameters)
        {
            IShowContent showContentService = null;
            string layoutId = null;
            string contentId = null;
            bool useOneDispatcherCallToShowContent = false;
            bool isDesigntimeShowContent = false;

            if (parameters != null)
            {
                // A service passed in the parameters marks a design-time run; OnInitializeDisplay
                // then does not bind the display to this Content.
                if (parameters.ContainsKey("IShowContent"))
                {
                    showContentService = parameters["IShowContent"] as IShowContent;
                    isDesigntimeShowContent = true;
                }

                if (parameters.ContainsKey("LayoutId"))
                {
                    // Any object is accepted and turned into a string with ToString; a null entry
                    // leaves layoutId null.
                    layoutId = parameters["LayoutId"]?.ToString();
                }

                if (parameters.ContainsKey("ContentId"))
                {
                    // A value that is not a string becomes null.
                    contentId = parameters["ContentId"] as string;
                }

                if (parameters.ContainsKey("UseOneDispatcher"))
                {
                    // A direct unboxing cast, so an entry that is null or not a bool throws.
                    useOneDispatcherCallToShowContent = (bool)parameters["UseOneDispatcher"];
                }
            }

            if (showContentService == null)
            {
                // Falls back to the application's registered service. If none is registered,
                // ServiceNotFoundException is thrown before Value is checked.
                showContentService = ((ElleLix.Client.ViewApp.ViewApplication)App).GetService(typeof(IShowContent))
                                     as IShowContent;
                if (showContentService == null)
                {
                    throw new ServiceNotFoundException(typeof(IShowContent));
                }
            }

            // A null or empty content name cannot be shown, so this throws instead of calling the
            // service.
            if (string.IsNullOrEmpty(this.Value))
            {
                throw new NavigationActionException(Resources.ShowContent_ContentName_Unavailable_Error);
            }

            CallShowInPane(
                showContentService,
                layoutId,
                contentId,
                useOneDispatcherCallToShowContent,
                isDesigntimeShowContent,
                parameters);
        }

        /// <summary>
        /// Loads the <see cref="ShowContentActionInternal"/> using the specified reader and version.
        /// </summary>
        /// <param name="reader">The <see cref="BinaryReader"/> instance to read from.</param>
        /// <param name="version">The version of the <see cref="BinaryReader"/> object.</param>
        public override void Load(BinaryReader reader, int version)
        {
            // Passing null references means LoadVersion1 does not call LoadReferences.
            this.Load(reader, version, null);
        }

        /// <summary>
        /// Loads the <see cref="ShowContentActionInternal"/> using the specified reader, 
        /// version and value references.
        /// </summary>
        /// <param name="reader">The <see cref="BinaryReader"/> instance to read from.</param>
        /// <param name="version">The version of the <see cref="BinaryReader"/> object.</param>
        /// <param name="references">The value references.</param>
        /// <exception cref="ArgumentNullException">When the argument <paramref name="reader"/> is null.</exception>
        /// <exception cref="InvalidOperationException">When no parent item is attached.</exception>
        public override void Load(BinaryReader reader, int version, IVisualElementReferenceList references)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }


            // Checks the newest format first. Version9 and above read the full layout, Version2 up
            // to that read the base fields plus overrides, and LeastVersion reads only the base
            // fields. Any other lower version reads nothing but still goes through the steps
            // below.
            if (version >= Version.Version9)
            {
                this.LoadLatestVersion(reader, references, version);
            }
            else if (version >= Version.Version2)
            {
                this.LoadVersion2(reader, references, version);
            }
            else if (version == Version.LeastVersion)
            {
                this.LoadVersion1(reader, references);
            }

            // Formats before 10 store no content index, so a Content object is built here from the
            // category and Value.
            if (version < 10)
            {
                this.UpdateContentForVersionLessThan10();
            }

            // Copies the loaded validity onto the content and refreshes the AppContent name the
            // same way the Content setter does.
            if (this.Content != null)
            {
                this.Content.IsValidContent = this.IsValidContent;
                AppContent appContent = this.Content as AppContent;
                if (appContent != null)
                {
                    if (this.ContentCategory == "Widget")
                    {
                        appContent.FullQualifiedName = this.Value;
                    }
                    else
                    {
                        appContent.FullQualifiedName = GetContentFullyQualifiedName();
                    }
                }
            }
        }

        /// <summary>
        /// Only the namespace and file name from the parsed tuple are used; for example, namespace
        /// "N" and file "F" give "N.F".
        /// </summary>
        private string GetContentFullyQualifiedName()
        {
            (bool isParentNameSpecified, string alias, 
                string fileName, string nameSpace, string identifier, 
                    bool isIndependent) = ContentActionParser.ParseDisplayTypeIdentifier(this.Value);
            return nameSpace + "." + fileName;
        }

        /// <summary>
        /// Saves the <see cref="ShowContentAction"/> using the specified writer.
        /// </summary>
        /// <param name="writer">The <see cref="BinaryWriter"/> instance to save to.</param>
        public override void Save(BinaryWriter writer)
        {
            // Saving without a reference list registers no reference and leaves ReferenceIndex
            // unchanged.
            this.Save(writer, null);
        }

        /// <summary>
        /// Saves the <see cref="ShowContentActionInternal"/> with value references.
        /// </summary>
        /// <param name="writer">The <see cref="BinaryWriter"/> instance to save to.</param>
        /// <param name="references">The value references.</param>
        public override void Save(BinaryWriter writer, IVisualElementReferenceList references)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            string value;
            string serializedContentCategory;
            // May register a reference and overwrite ReferenceIndex, so it has to run before
            // ReferenceIndex is written two lines below.
            this.CalculateSerializationValues(references, out value, out serializedContentCategory);
            // BinaryWriter.Write(string) throws on null, so a null value is written as an empty
            // string.
            writer.Write(!string.IsNullOrEmpty(value) ? value : string.Empty);
            // The first five fields are written in the order LoadVersion1 reads them: value,
            // custom flag, reference index, pane, screen.
            writer.Write(this.IsCustomAction);
            writer.Write(this.ReferenceIndex);
            writer.Write(!string.IsNullOrEmpty(this.PaneName) ? this.PaneName : string.Empty);
            writer.Write(!string.IsNullOrEmpty(this.ScreenName) ? this.ScreenName : string.Empty);
            // The marker is empty, "L" or "E". When it is read back, "L" restores Layout and "E"
            // restores ExternalContent.
            writer.Write(serializedContentCategory);
            // Stays -1 when there is no content or the content has no owning table.
            int contentIndex = -1;
            if (Content != null && Content.OwningContentTable != null)
            {
                contentIndex = Content.OwningContentTable.GetIndex(Content);
            }
            writer.Write(contentIndex);
        }

        /// <summary>
        /// Loads the value references.
        /// </summary>
        /// <param name="references">The value references.</param>
        public override void LoadReferences(IVisualElementReferenceList references)
        {
            // Throws if references is null.
            ThrowHelper.ThrowIfArgumentNull(references, "references");
            // The tuple carries the category in Item1, the name in Item2 and the validity flag in
            // Item3.
            var reference = references.GetReference(this.ReferenceIndex);

            this.IsValidContent = reference.Item3;

            // A category that is already ExternalContent or Layout is kept; any other is replaced
            // by the category stored in the reference.
            if (this.ContentCategory != "ExternalContent" && this.ContentCategory != "Layout")
            {
                this.ContentCategory = reference.Item1;
            }

            if (!string.IsNullOrEmpty(this.ContentCategory))
            {
                // For a DisplayModule, Value holds only the child part that Save split off. The
                // parent name from the reference is put in front unless Value already carries a
                // parent prefix.
                if (this.ContentCategory.Equals("DisplayModule"))
                {
                    if (!string.IsNullOrWhiteSpace(this.Value) && !ContentActionParser.HasParentPrefix(this.Value))
                    {
                        this.Value = ContentActionParser.PrefixParentName(reference.Item2, this.Value);
                    }
                }
                else
                {
                    // For other categories the name lives only in the reference, because Save
                    // wrote an empty value for them.
                    this.Value = reference.Item2;
                }
            }

            Logger.LogTrace(
                () =>
                string.Format(
                    "VERL info for the content action on pane: {0} and screen: {1} with reference index: {2} are " +
                    "category:{3}, name: {4}, isvalid: {5}",
                    PaneName,
                    this.ScreenName,
                    this.ReferenceIndex,
                    reference.Item1,
                    reference.Item2,
                    reference.Item3));
        }

        /// <summary>
        /// Gets the content properties.
        /// </summary>
        /// <param name="isReadOnly">if set to <c>true</c> [is read Only].</param>
        /// <returns>property grid content properties.</returns>
        public override object GetContentProperties(bool isReadOnly)
        {
            // Returns null when no controller can be obtained.
            return CotentController?.GetContentProperties(isReadOnly);
        }

        /// <summary>
        /// Gets the content properties.
        /// </summary>
        /// <returns>property grid content properties.</returns>
        public override object GetContentProperties()
        {
            return CotentController?.GetContentProperties();
        }

        /// <summary>
        /// Loads the content.
        /// </summary>
        /// <param name="content">The content.</param>
        public override void LoadContent(object content)
        {
            // Does nothing when no controller can be obtained.
            CotentController?.LoadContent(content);
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>A deep copy of the current <see cref="ShowContentActionInternal"/>.</returns>
        public override NavigationAction Clone()
        {
            // The initializer sets Value and ContentCategory before Content, so the Content setter
            // computes the name from the copied values. The Content instance is shared, not
            // copied, and each action subscribes to its override collection. The clone gets a new
            // override set from its constructor.
            return new ShowContentActionInternal()
            {
                IsCustomAction = this.IsCustomAction,
                IsValidContent = this.IsValidContent,
                ScreenName = this.ScreenName,
                Value = this.Value,
                PaneName = this.PaneName,
                ContentCategory = this.ContentCategory,
                ContentIndex = this.ContentIndex,
                Content = this.Content
            };
        }

        /// <summary>
        /// Loads the <see cref="NavigationAction"/> using the specified XML element and version.
        /// </summary>
        /// <param name="navigationAction">
        /// The <see cref="XElement"/> object containing the serialized action to load.
        /// </param>
        /// <param name="version">The version of the <see cref="XElement"/>.</param>
        public override void Load(XElement navigationAction, int version)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Saves the <see cref="NavigationAction"/> using the specified reader.
        /// </summary>
        /// <param name="navigationAction">The <see cref="XElement"/> instance to save to.</param>
        public override void Save(XElement navigationAction)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <b>true</b> to release both managed and unmanaged resources;
        /// <b>false</b> to release only unmanaged resources.
        /// </param>
        /// <remarks>
        /// This method should be overridden in the derived classes which uses unmanaged resources,
        /// and should not override the finalizer. Instead it should call this method like this:
        /// <code>
        /// <![CDATA[
        /// if (disposing)
        ///    {
        ///        <Dispose all resources here>
        ///    }
        ///               <Dispose all unmanaged resources here>
        /// base.Dispose(disposing);
        /// ]]>
        /// </code>
        /// </remarks>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only when disposing is true; the base class always runs.
            if (disposing)
            {
                // Removes the handler so the content's collection no longer calls into this
                // disposed action.
                if (this.Content?.ContentPropertyOverride != null)
                {
                    this.Content.ContentPropertyOverride.CollectionChanged
                        -= this.OnPropertyOverridesCollectionChanged;
                }

                if (this.propertyOverrides != null)
                {
                    // Cleared after disposal so it cannot be used again.
                    this.propertyOverrides.Dispose();
                    this.propertyOverrides = null;
                }

                var contentControllerAsIDisposable = this.contentController as IDisposable;
                if (contentControllerAsIDisposable != null)
                {
                    contentControllerAsIDisposable.Dispose();
                }

                this.contentController = null;
                // Content is disposed only when the owning model's editable content is not an
                // EditableContentTable. Content added to such a table, as
                // UpdateContentForVersionLessThan10 does, is left to the table.
                if (this.ParentItem is NavigationItemInternal navigationItem)
                {
                    if (navigationItem.NavigationModel is NavigationModelInternal navigationModel)
                    {
                        if (!(navigationModel.EditableContent is EditableContentTable) && Content != null)
                        {
                            this.Content.Dispose();
                        }
                    }
                }
            }

            base.Dispose(disposing);
        }

        private void CallShowInPane(
            IShowContent showContentService,
            string layoutId,
            string contentId,
            bool useOneDispatcherCallToShowContent,
            bool isDesigntimeShowContent,
            ActionParameters actionParameters)
        {
            try
            {
                // Defaults to empty; an entry that is not a string gives null.
                string panePath = string.Empty;
                if (actionParameters != null && actionParameters.ContainsKey("PanePath"))
                {
                    panePath = actionParameters["PanePath"] as string;
                }

                var overrideChildOwningObject = false;
                if (actionParameters != null && actionParameters.ContainsKey("OverrideChildOwningObject"))
                {
                    // Unboxing cast; an entry that is not a bool throws.
                    overrideChildOwningObject = (bool)actionParameters["OverrideChildOwningObject"];
                }

                // FillContent is used unless the caller supplies another mode.
                ContentFilledMode contentFilledMode = ContentFilledMode.FillContent;
                if (actionParameters != null && actionParameters.ContainsKey("ContentFilledMode"))
                {
                    contentFilledMode = (ContentFilledMode)actionParameters["ContentFilledMode"];
                }

                // ActivateContent is always false here.
                ShowInPaneParameters showParameters =
                new ShowInPaneParameters()
                {
                    Content = this.Value,
                    ContentId = contentId,
                    Pane = this.PaneName,
                    PanePath = panePath,
                    LayoutId = layoutId,
                    ActivateContent = false,
                    OwningObject = this.OwningObject,
                    OverrideChildOwningObject = overrideChildOwningObject,
                    FillMode = contentFilledMode,
                    OnInitializeDisplay = (d) =>
                    {
                        // The created display gets this action as its navigation context before
                        // anything else runs.
                        d.NavigationActionContext = this;
                        // At design time the display's element is not bound to this Content.
                        if (this.Content != null && !isDesigntimeShowContent)
                        {
                            this.Content.ContentControl = d.FrameworkElement;
                        }

                        // The caller's own initializer, if any, runs last so it can see the
                        // context already set.
                        actionParameters?.OnInitialize?.Invoke(d);
                    }
                };

                // Each override is passed on under its key. An override that is not an
                // IPropertyValue is added as null.
                if (this.Content?.ContentPropertyOverride != null)
                {
                    foreach (KeyValuePair<string, IPropertyOverride> property in this.Content.ContentPropertyOverride)
                    {
                        showParameters.ContentOverrides.Add(property.Key, property.Value as IPropertyValue);
                    }
                }

                // Refreshes the qualified name before showing, in case Value or the category
                // changed since Content was set.
                var appContent = this.Content as AppContent;
                if (appContent != null)
                {
                    if (this.ContentCategory == "Widget")
                    {
                        appContent.FullQualifiedName = this.Value;
                    }
                    else
                    {
                        appContent.FullQualifiedName = GetContentFullyQualifiedName();
                    }
                }

                // The flag is passed straight through as the service's single-dispatcher-call
                // argument.
                if (useOneDispatcherCallToShowContent)
                {
                    showContentService.ShowInPane(showParameters, true, this.Content);
                }
                else
                {
                    showContentService.ShowInPane(showParameters, false, this.Content);
                }
            }
            catch (ShowContentException exception)
            {
                // A recursive layout gets its own message, and every other ShowContentException
                // becomes content-not-found. Other exception types propagate unchanged.
                if (exception?.Reason == ShowContentFailReason.RecursiveLayout)
                {
                    throw new NavigationActionException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Resources.ShowCotentAction_RecursiveLayout_Error,
                        this.Value,
                        this.ScreenName));
                }

                throw new NavigationActionException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Resources.ShowCotentAction_ContentNotFound_Error,
                        this.Value,
                        this.ScreenName));
            }
        }

        /// <summary>
        /// A Reset drops the controller, except for Symbol content, so it is rebuilt on the next
        /// access. Every other change, including a null argument, goes to OnActionOverridesChanged.
        /// </summary>
        private void OnPropertyOverridesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e?.Action == NotifyCollectionChangedAction.Reset)
            {
                if (this.ContentCategory != "Symbol")
                {
                    (this.contentController as IDisposable)?.Dispose();
                    this.contentController = null;
                }
            }
            else
            {
                this.OnActionOverridesChanged(sender, e);
            }
        }

        /// <summary>
        /// Decides what Save writes as the value and the category marker and registers the
        /// reference. With no references or an empty Value, the value is written as it is, the
        /// marker is empty and ReferenceIndex is not touched.
        /// </summary>
        private void CalculateSerializationValues(
            IVisualElementReferenceList references,
            out string contentValue,
            out string serializedContentCategory)
        {
            contentValue = this.Value;
            serializedContentCategory = string.Empty;

            if (references != null && !string.IsNullOrEmpty(this.Value))
            {
                string referenceValue = this.Value;
                string contentCategory = this.ContentCategory;
                if (!string.IsNullOrEmpty(contentCategory))
                {
                    switch (contentCategory)
                    {
                        // The symbol name moves into the reference, and an empty value is written.
                        case "Symbol":
                            referenceValue = contentValue;
                            contentValue = string.Empty;
                            break;
                        // A dotted layout name is registered as Symbol with marker "L"; for
                        // example, "a.b" gives reference ("a.b", "Symbol") and marker "L". A name
                        // without a dot stays under Layout with an empty marker. The written value
                        // is empty either way.
                        case "Layout":
                            if (contentValue.Contains("."))
                            {
                                contentCategory = "Symbol";
                                serializedContentCategory = "L";
                            }

                            contentValue = string.Empty;
                            break;
                        // ParseContentIdentifier splits the name: Item1 goes into the reference
                        // and Item2 is written as the value. LoadReferences joins them again.
                        case "DisplayModule":
                            var contentNames = ContentActionParser.ParseContentIdentifier(this.Value);
                            referenceValue = contentNames.Item1;
                            contentValue = contentNames.Item2;
                            break;
                        // Same as Layout, but the marker is "E".
                        case "ExternalContent":
                            if (contentValue.Contains("."))
                            {
                                contentCategory = "Symbol";
                                serializedContentCategory = "E";
                            }

                            contentValue = string.Empty;
                            break;
                        // Only Item2 of the parsed name is registered, and an empty value is
                        // written.
                        case "Widget":
                            contentCategory = "Widget";
                            var widgetNames = ContentActionParser.ParseContentIdentifier(this.Value);
                            contentValue = string.Empty;
                            referenceValue = widgetNames.Item2;
                            break;
                    }
                }

                // A null category is registered as Symbol. The returned index becomes
                // ReferenceIndex and is written by Save.
                this.ReferenceIndex = references.AddReference(referenceValue, contentCategory ?? "Symbol");
            }
        }

        /// <summary>
        /// Reads the version 2 data, then the marker string, then from version 10 the content data,
        /// in that order.
        /// </summary>
        private void LoadLatestVersion(BinaryReader reader, IVisualElementReferenceList references, int version)
        {
            this.LoadVersion2(reader, references, version);

            string serializedContentCategory = reader.ReadString();
            // The marker overrides whatever category LoadReferences set earlier in LoadVersion2.
            if (serializedContentCategory == "E")
            {
                this.ContentCategory = "ExternalContent";
            }
            else if (serializedContentCategory == "L")
            {
                this.ContentCategory = "Layout";
            }

            // Version 9 data ends after the marker.
            if (version >= 10)
            {
                this.LoadVersion10(reader);
                // Uses the content index read by LoadVersion10 to load the overrides.
                this.Content?.LoadContentPropertyOverride(this.ContentIndex);
                // The owning object is only set at run time, not in design mode.
                if (this.App != null && !this.App.IsDesignMode)
                {
                    this.UpdateOwningObject();
                }
            }
        }

        private void UpdateOwningObject()
        {
            // Applies only to Embedded and Widget content. An explicit owning-object override
            // wins; otherwise the symbol metadata for Value is used. If no metadata is found,
            // OwningObject stays as it was.
            if (this.Content?.ContentType == ContentType.Embedded || this.Content?.ContentType == ContentType.Widget)
            {
                if (!string.IsNullOrEmpty(this.Content.OwningObjectPropertyOverride))
                {
                    this.OwningObject = this.Content.OwningObjectPropertyOverride;
                }
                else
                {
                    SymbolMetadata symbolMetadata =
                        SymbolMetadataCache.GetSymbolMetadata(this.Value);
                    if (symbolMetadata != null)
                    {
                        this.OwningObject = symbolMetadata.OwningObjectTagname;
                    }
                }
            }
        }

        private void UpdateContentForVersionLessThan10()
        {
            Content content = null;
            string name = this.Value;
            // Without a category no content is built, and the override loading at the end is
            // skipped as well.
            if (string.IsNullOrEmpty(this.ContentCategory))
            {
                return;
            }

            if (this.ContentCategory.Equals("Symbol"))
            {
                content = new SymbolContent() { ContentProperties = this };
                // Dots become underscores in the base name; for example, "a.b" gives "a_b" before
                // a unique name is chosen.
                if (name.Contains('.'))
                {
                    name = name.Replace('.', '_');
                }
            }
            else if (this.ContentCategory.Equals("DisplayModule"))
            {
                // The base name is the file name, and the qualified name is the namespace joined
                // to it with a dot.
                content = new AppContent() { ContentProperties = this };
                (bool isParentNameSpecified, string alias,
                    string fileName, string nameSpace, string identifier,
                        bool isIndependent) = ContentActionParser.ParseDisplayTypeIdentifier(this.Value);
                name = fileName;
                (content as AppContent).FullQualifiedName = nameSpace + "." + fileName;
            }
            else if (this.ContentCategory.Equals("ExternalContent"))
            {
                // Unlike the other kinds, external content is not given this action as its
                // ContentProperties.
                content = new ExternalContentContent();
            }
            else if (this.ContentCategory.Equals("Layout"))
            {
                // Layout content gets this action as its AutoFillContent, which connects it to
                // AutoFillPanes.
                content = new LayoutContent() { ContentProperties = this, AutoFillContent = this };
            }

            if (content != null)
            {
                // Goes through the Content setter, which subscribes to the overrides and sets the
                // AppContent name.
                this.Content = content;
                if (this.ParentItem is NavigationItemInternal navigationItem)
                {
                    if (navigationItem.NavigationModel is NavigationModelInternal navigationModel)
                    {
                        // If EditableContent is not an EditableContentTable, ContentName becomes
                        // null and the content is not added anywhere.
                        content.ContentName =
                            (navigationModel.EditableContent as EditableContentTable)?.GetUniqueContentName(name);
                        (navigationModel.EditableContent as EditableContentTable)?.AddContent(content);
                    }
                }
            }

            // -1 is used because old formats store no content index.
            this.Content?.LoadContentPropertyOverride(-1);
            // Converts override data read in the old layout.
            this.propertyOverrides?.LoadOlderversionProperty();
        }

        private void LoadVersion2(BinaryReader reader, IVisualElementReferenceList references, int version)
        {
            // Base fields come first, then the override set in the version-specific format.
            this.LoadVersion1(reader, references);
            this.propertyOverrides.Load(reader, version);
        }

        private void LoadVersion1(BinaryReader reader, IVisualElementReferenceList references)
        {
            // Read order matches the first five writes in Save.
            this.Value = reader.ReadString();
            this.IsCustomAction = reader.ReadBoolean();
            this.ReferenceIndex = reader.ReadInt32();
            this.PaneName = reader.ReadString();
            this.ScreenName = reader.ReadString();

            // The reference is resolved right after the base fields, so Value and ContentCategory
            // are complete before any later section is read.
            if (references != null)
            {
                this.LoadReferences(references);
            }
        }

        private Content GetContentByIndex(int index)
        {
            // Returns null unless the parent item and its model are the internal navigation types.
            if (this.ParentItem is NavigationItemInternal navigationItem)
            {
                if (navigationItem.NavigationModel is NavigationModelInternal navigationModel)
                {
                    return navigationModel?.EditableContent?.GetContent(index);
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the pane path recursively from the inner layout outward and returns the alias of
        /// the outermost layout with the full path. For example, layout L1 hosted in pane P1 of L2,
        /// which is hosted in P2 of an unhosted L3, gives (L3's alias, "P2\P1").
        /// </summary>
        private Tuple<string, string> GetPanePath(ElleLix.Visualization.Layout.Model.Layout layout, string panePath)
        {
            // The recursion stops at a layout with no host pane; a null layout gives a null alias.
            if (layout?.HostPane == null)
            {
                return new Tuple<string, string>(layout?.Alias, panePath);
            }

            var hostPane = layout?.HostPane;
            string hostItem = hostPane?.Name;
            // Inside a multi-content container, the container's name plus "&" and the layout's
            // item index, such as "M&2", replaces the pane name, and the walk continues from the
            // container. A null index gives "M&".
            if (layout.HostPane.Parent is IMultiContentItem multiContentItem)
            {
                var multicontentHost = (multiContentItem as IHasParent<MultiContentPane>)?.Parent;
                int? index =
                    ((multicontentHost?.Controller as IMultiContentPaneController)?.FindItemIndexForContent(
                        layout as IContentPaneContent));
                hostItem = multicontentHost?.Name + "&" + index;
                hostPane = multicontentHost;
            }

            // Each outer level is put in front, separated by a backslash.
            panePath = !string.IsNullOrEmpty(panePath)
                           ? hostItem + "\\" + panePath
                           : hostItem;
            return GetPanePath(hostPane.Layout, panePath);
        }

        /// <summary>
        /// Auto fills the panes.
        /// </summary>
        /// <param name="layoutObject">The layout.</param>
        public void AutoFillPanes(object layoutObject)
        {
            // Starts with an empty path at the layout being filled.
            var info = this.GetPanePath(layoutObject as ElleLix.Visualization.Layout.Model.Layout, string.Empty);
            var navServiceExtn =
                ((ElleLix.Client.ViewApp.ViewApplication)App).GetService(
                    typeof(INavigationClientExtension)) as INavigationClientExtension;
            // Nothing is filled when the navigation extension service is not registered.
            if (navServiceExtn != null)
            {
                // Layout data and the owning object are taken from the content field if it is
                // LayoutContent; otherwise null is passed for them.
                LayoutContent layoutContent = content as LayoutContent;
                var design_contentInfo = (layoutContent?.Layout as ElleLix.Visualization.Layout.Model.Layout)?.LayoutContentInfo as ContentInfo;
                var layoutContentInfo =
                        navServiceExtn.GetContentInfoForLayoutAutoFill(
                        info.Item1,
                        info.Item2,
                        layoutContent?.LayoutContainer?.GetOwningObject(),
                        design_contentInfo,
                        true);
                // Each returned action runs only if its parameters have no CanExecute entry or
                // that entry is true; delayed binding is switched on before it executes.
                foreach (ScreenContentInfo screenContentInfo in layoutContentInfo)
                {
                    bool canExecute = true;
                    if (screenContentInfo.ContentActionParamters.ContainsKey("CanExecute"))
                    {
                        canExecute = (bool)screenContentInfo.ContentActionParamters["CanExecute"];
                    }

                    if (canExecute)
                    {
                        screenContentInfo.ContentAction.IsDelayedBinding = true;
                        screenContentInfo.ContentAction?.Execute(screenContentInfo.ContentActionParamters);
                    }
                }
            }
        }
    }
}
